/*
 * A menu entry for one keyboard layout that carries its id, braille table name and file name, and
 * when triggered tries to make that layout active. TriggerItem first compares the id with the one
 * held by the update settings, then asks the list store whether the id is installed and whether it
 * can be applied. It closes the dialog on success or shows a message box on failure.
 */
using System;
using System.Linq;
using System.Threading.Channels;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using UpdateLib.Services.Interfaces;

public sealed class KeyboardLayoutMenuItem : AbstractBaseMenuItemViewModel
{
    private readonly IListStore listStore;
    private readonly IDialogService dialogService;
    private readonly IUpdateSettings updateSettings;
    private int keyboardLayoutId;
    private string brailleTableName;
    private string fileName;

    /// <summary>
    /// The title string is wrapped in a ReadableString here, and both ToString and the Updated
    /// notification read its DisplayString.
    /// </summary>
    public KeyboardLayoutMenuItem(
        IUpdateSettings
            updateSettings,
        IListStore
            listStore,
        IDialogService
            dialogService,
        string
            title,
        int
            keyboardLayoutId,
        string
            brailleTableName,
        string
            fileName)
    {
        this.listStore = listStore;
        this.dialogService = dialogService;
        this.updateSettings = updateSettings;
        this.Title = new ReadableString(title);
        this.KeyboardLayoutId = keyboardLayoutId;
        this.BrailleTableName = brailleTableName;
        this.FileName = fileName;
    }

    public int KeyboardLayoutId
    {
        get => keyboardLayoutId;
        set => keyboardLayoutId = value;
    }

    public string BrailleTableName
    {
        get => brailleTableName;
        set => brailleTableName = value;
    }

    public string FileName
    {
        get => fileName;
        set => fileName = value;
    }

    public override void TriggerItem()
    {
        // Picking the layout already in use makes no store call and raises no Updated event. The
        // dialog still closes with the same false argument as the success path.
        if (KeyboardLayoutId == updateSettings.GetKeyboardLayoutId())
        {
            dialogService.CloseDialog(false);
            return;
        }
        // Only ids listed by GetInstalledLayoutDeviceCodes reach the SetKeyboardLayout check; any
        // other id gets the GetText019 message.
        if (listStore.GetInstalledLayoutDeviceCodes().Contains(KeyboardLayoutId))
        {
            if (listStore.SetKeyboardLayout(KeyboardLayoutId))
            {
                // The store records the display title, not the id, and the dialog closes only
                // after Updated is raised.
                listStore.RaiseUpdated(this.Title.DisplayString);
                dialogService.CloseDialog(false);
            }
            else
            {
                // A listed id that fails SetKeyboardLayout gets another message than an unlisted one.
                dialogService.ShowGenericMessageBox(App.Menus.ResourceStrings.GetText053());
            }
        }
        else
        {
            dialogService.ShowGenericMessageBox(App.Menus.ResourceStrings.GetText019());
        }
    }
    public override string ToString()
    {
        // Gives the same display text that RaiseUpdated receives after a successful switch.
        return Title.DisplayString.ToString();
    }
}
