/*
 * Presents the power options as a five-item menu, each item pairing a localized label and an icon
 * with one operation of the injected service. The constructor builds the items once and hands them
 * to the base view model; triggering the selected entry then runs its bound service method, and a
 * view can assign ButtonFocusCommand so it can be asked to take focus.
 */
using System.Collections.Generic;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;
using TelteVex.Resources;
using static TelteVex.Properties.Resources;

namespace PowerMenu;

/// <summary>
/// 电源选项菜单视图模型
/// </summary>
public sealed class PowerOptionsMenuViewModel : AbstractBaseMenuViewModel
{
    private readonly IOperationSteps _powerService;

    /// <summary>
    /// 电源选项命令
    /// </summary>
    public DelegateCommand? PowerOptionsCommand { get; set; }

    public DelegateCommand? ButtonFocusCommand { get; set; }

    /// <summary>
    /// The fourth menu item pairs this icon with ShutDown.
    /// </summary>
    public static string PowerIcon { get => Localization.powerIcon; }

    public static string GetSleepIcon() => Localization.signInIcon;

    public static string GetRestartIcon() => Localization.restartIcon;

    public static string GetLockIcon() => Localization.lockIcon;

    public static string GetLogOffIcon() => Localization.accountIcon;

    /// <summary>
    /// 初始化 PowerOptionsMenuViewModel 的新实例
    /// </summary>
    public PowerOptionsMenuViewModel(INavigationService navigationService, IOperationSteps powerManagementService)
        : base(navigationService)
    {
        // Assigned before the items are built, because each item's action is a method group bound
        // to this service instance.
        _powerService = powerManagementService;

        // 使用静态图标
        IEnumerable<AbstractBaseMenuItemViewModel> items =
        [
            new ActionMenuItemViewModel(StatusResources.LocalizedText32(), GetLogOffIcon(), _powerService.LogOff),
            new ActionMenuItemViewModel(StatusResources.LocalizedText17(), GetLockIcon(), _powerService.Lock),
            new ActionMenuItemViewModel(StatusResources.LocalizedText33(), GetSleepIcon(), _powerService.Sleep),
            new ActionMenuItemViewModel(StatusResources.LocalizedText31(), PowerIcon, _powerService.ShutDown),
            new ActionMenuItemViewModel(StatusResources.LocalizedText27(), GetRestartIcon(), _powerService.Restart)
        ];

        // Items are passed to the base in this order: log off, lock, sleep, shut down, restart.
        SetItems(items);
    }

    /// <summary>
    /// 触发当前选中项的操作
    /// </summary>
    public override void TriggerSelectedItem()
    {
        // Only ActionMenuItemViewModel selections run; a null selection or any other item type is
        // ignored.
        if (SelectedItem is ActionMenuItemViewModel itemViewModel)
        {
            itemViewModel.TriggerItem();
        }
    }

    /// <summary>
    /// Does nothing until a view assigns ButtonFocusCommand; the command receives a null parameter.
    /// </summary>
    public void RequestButtonFocus() => ButtonFocusCommand?.Execute(null);
}
