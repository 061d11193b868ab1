/*
 * Builds a settings menu of up to five items and keeps them in step with stored settings, the
 * device and the keyboard layout list. Checkable items persist through IUpdateSettings via
 * DelegateCommands that receive the new bool, and TriggerSelectedItem passes the inverted check
 * state. Enabling the modifier-keys option forces launch-on-startup on, locks that item, and sends
 * the inverse flag to the device. InitializeAsync reads the device state back. SyncKeyboardLayout
 * seeds a missing layout id and then raises the list store's Updated event, which retitles the
 * layout item.
 */
namespace App.Menus;

using System.Diagnostics;
using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Services;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;
using Zaltaria.NLogger;
using STM32Communications.STM32.Interfaces;
using UpdateLib.Services.Interfaces;
using STM32Communications.STM32;

public sealed class TelteVexMenuViewModel : AbstractBaseMenuViewModel
{
	private readonly ITelteVexPreferencesService _telteVexPreferencesService;
	private readonly IDialogService _dialogService;
	private readonly IListStore _listStore;
	private readonly IUpdateSettings _updateSettings;
	private readonly ISTM32Manager _sTM32Manager;
	private readonly IDeviceModelProvider _deviceModelProvider;

	/// <summary>
	/// Each item is assigned once in the constructor, and the Refresh methods and commands then
	/// update its state in place.
	/// </summary>
	public CheckableMenuItemViewModel StartupItem;

	public CheckableMenuItemViewModel ModifierKeysItem;

	public CheckableMenuItemViewModel StickyKeysItem;

	public CheckableMenuItemViewModel FilterKeysItem;

	public DialogMenuItemViewModel KeyboardLayoutItem;

	public TelteVexMenuViewModel(
		ISTM32Manager sTM32Manager,
		IUpdateSettings updateSettings,
		INavigationService navigationService,
		ITelteVexPreferencesService telteVexPreferencesService,
		IDialogService dialogService,
		IListStore listStore,
		IDeviceModelProvider deviceModelProvider)
		: base(navigationService)
	{
		_sTM32Manager = sTM32Manager;
		_telteVexPreferencesService = telteVexPreferencesService;
		_dialogService = dialogService;
		_listStore = listStore;
		_updateSettings = updateSettings;
		_deviceModelProvider = deviceModelProvider;

		// Subscribed for the lifetime of this view model. Each update passes the new layout name to
		// the keyboard layout item and returns focus to the list.
		_listStore.Updated += OnKeyboardLayoutUpdated;

		StartupItem = GetNewCheckableMenuItemViewModel(ResourceStrings.GetText062(),
			_updateSettings.GetTelteVexLaunchOnStartUp(), new DelegateCommand(OpenTelteVexOnStartupItemCommand));
		ModifierKeysItem = GetNewCheckableMenuItemViewModel(ResourceStrings.GetText072(),
			_updateSettings.GetModifierKeysDisabled(), new DelegateCommand(ModifierKeyItemCommand));
		// StickyKeysItem and FilterKeysItem mirror the auto-crash-report and auto-updates
		// settings, and their commands write back those same settings.
		StickyKeysItem = GetNewCheckableMenuItemViewModel(ResourceStrings.GetText016(),
			_updateSettings.GetAutoCrashReportEnabled(), new DelegateCommand(TelteVexSoundCommand));
		FilterKeysItem = GetNewCheckableMenuItemViewModel(ResourceStrings.GetText017(),
			_updateSettings.GetAutoUpdatesEnabled(), new DelegateCommand(StructuredNavigationCommand));

		// Takes the current layout name as its first title; OnKeyboardLayoutUpdated retitles it
		// later.
		KeyboardLayoutItem = new DialogMenuItemViewModel(dialogService, _listStore.GetCurrentKeyboardLayout());

		var entries = new List<AbstractBaseMenuItemViewModel>(5)
		{
			StartupItem,
			ModifierKeysItem,
			StickyKeysItem,
			FilterKeysItem,
			KeyboardLayoutItem
		};
		// QWERTY models offer neither the modifier-keys option nor keyboard layout selection.
		if (_deviceModelProvider.IsQwertyModel)
		{
			entries.Remove(ModifierKeysItem);
			entries.Remove(KeyboardLayoutItem);
		}

		SetItems(entries);
	}

	private void OnKeyboardLayoutUpdated(object sender, string e)
	{
		KeyboardLayoutItem.UpdateTitle(e);
		ListItemsFocusCommand?.Execute(null);
	}

	public void SetStartupLaunch(bool enabled)
	{
		// Once the modifier-keys option has locked this item, requests are ignored.
		if (!StartupItem.IsItemEnabled)
		{
			return;
		}

		// On failure a message is shown, and neither the checkbox nor the stored setting changes.
		if (!_telteVexPreferencesService.SetStartupLaunchTelteVex(enabled))
		{
			_dialogService.ShowGenericMessageBox(ResourceStrings.GetText103());
			return;
		}

		StartupItem.IsItemChecked = enabled;
		_updateSettings.SetTelteVexLaunchOnStartUp(enabled);
	}

	/// <summary>
	/// Being async void, it gives the caller no way to learn when or whether the device write
	/// completes.
	/// </summary>
	public async void ApplyModifierKeys(bool enabled)
	{
		if (enabled)
		{
			// Order matters: SetStartupLaunch ignores requests once the item is disabled, so
			// startup launch is turned on before the item is locked.
			SetStartupLaunch(true);
			StartupItem.IsItemEnabled = false;
		}
		else
		{
			StartupItem.IsItemEnabled = true;
		}

		ModifierKeysItem.IsItemChecked = enabled;
		_updateSettings.SetModifierKeysDisabled(enabled);
		// The device takes the opposite flag, so checking the item (enabled = true) sends false.
		await _sTM32Manager.SetModifierKeysAsync(!enabled);
	}

	public override void TriggerSelectedItem()
	{
		// Checkable items toggle through their command with the inverted state, so a checked item
		// receives false; other items use the base behaviour.
		if (_selectedItem is CheckableMenuItemViewModel item)
		{
			item.CheckboxCommand?.Execute(!item.IsItemChecked);
			return;
		}

		base.TriggerSelectedItem();
	}

	/// <summary>
	/// Gives every checkable item the same 12.8 font size.
	/// </summary>
	private static CheckableMenuItemViewModel GetNewCheckableMenuItemViewModel(string title, bool isChecked, DelegateCommand command)
	{
		return new CheckableMenuItemViewModel
		{
			Title = title,
			IsItemChecked = isChecked,
			CheckboxCommand = command,
			FontSize = 12.8
		};
	}

	public void RefreshStartupItem()
	{
		// Reads from the preference service rather than the stored setting.
		StartupItem.IsItemChecked = _telteVexPreferencesService.IsTelteVexLaunchOnStartUp();
	}

	public void RefreshModifierKeysItem()
	{
		// Only locks or unlocks the startup item from the stored setting; the modifier-keys
		// checkbox itself is set by InitializeAsync and ApplyModifierKeys.
		StartupItem.IsItemEnabled = !_updateSettings.GetModifierKeysDisabled();
	}

	public void RefreshStickyKeysItem()
	{
		StickyKeysItem.IsItemChecked = _updateSettings.GetAutoCrashReportEnabled();
	}

	public void RefreshFilterKeysItem()
	{
		FilterKeysItem.IsItemChecked = _updateSettings.GetAutoUpdatesEnabled();
	}

	/// <summary>
	/// Get the modifierkeystatus from the device and check it.
	/// </summary>
	public async Task InitializeAsync()
	{
		NLogger.Debug(string.Empty);
		bool? isModifierKeyUsed = await _sTM32Manager.GetModifierKeysStatusAsync();
		// With a null result, the stored setting and the checkbox stay unchanged.
		if (isModifierKeyUsed == null)
		{
			NLogger.Error("ERROR: sTM32Manager.GetModifierKeysStatusAsync() returns null");
		}
		else
		{
			// The device reports whether modifier keys are used, and the setting stores the
			// inverse: true from the device stores false and unchecks the item.
			_updateSettings.SetModifierKeysDisabled(!(bool)isModifierKeyUsed);
			NLogger.Info($"isModifierKeysStatus is {_updateSettings.GetModifierKeysDisabled()}");
			ModifierKeysItem.IsItemChecked = _updateSettings.GetModifierKeysDisabled();
		}
	}

	public void SyncKeyboardLayout()
	{
		// A stored id of 0 is replaced by the active layout id, which is also sent to the device.
		if (_updateSettings.GetKeyboardLayoutId() == 0)
		{
			int layoutId = _listStore.GetActiveKeyboardLayoutId();
			_updateSettings.SetKeyboardLayoutId(layoutId);
			_listStore.SendKeyboardLayoutToDevice(layoutId);
		}

		// Raised in every case, so OnKeyboardLayoutUpdated retitles the layout item with the
		// current layout name.
		_listStore.RaiseUpdated(_listStore.GetCurrentKeyboardLayout());
	}

	private void OpenTelteVexOnStartupItemCommand(object data)
	{
		// Each command handler ignores a parameter that is not a bool.
		if (data is bool boolData)
		{
			SetStartupLaunch(boolData);
		}
	}

	private void ModifierKeyItemCommand(object data)
	{
		if (data is bool boolData)
		{
			ApplyModifierKeys(boolData);
		}
	}

	private void TelteVexSoundCommand(object data)
	{
		if (data is bool boolData)
		{
			_updateSettings.SetAutoCrashReportEnabled(boolData);
			StickyKeysItem.IsItemChecked = boolData;
		}
	}

	private void StructuredNavigationCommand(object data)
	{
		if (data is bool boolData)
		{
			_updateSettings.SetAutoUpdatesEnabled(boolData);
			FilterKeysItem.IsItemChecked = boolData;
		}
	}
}
