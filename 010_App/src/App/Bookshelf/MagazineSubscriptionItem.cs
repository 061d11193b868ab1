/*
 * Shows a magazine as a checkable menu item and toggles its subscription after a yes/no
 * confirmation. Both a click on the item and the checkbox command go through TriggerItem, which
 * uses the magazine's current flag to choose between the unsubscribe prompt and the subscribe
 * prompt. Every dialog callback ends in SetSubscribed, which writes the magazine flag and the
 * checkbox state together, so the two stay in step whatever the user answers.
 */
using CommonLib.ViewModels;
using FileManagerLib.Services.Interface;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;

namespace App.Bookshelf;

public sealed partial class MagazineSubscriptionItem : CheckableMenuItemViewModel
{
    private readonly IFileManagerDialogService dialogService;
    private readonly IDolphinBookshelfService bookshelfService;
    private readonly Magazine magazine;

    public MagazineSubscriptionItem(Magazine magazine, IFileManagerDialogService iFileManagerDialogService, IDolphinBookshelfService iDolphinBookshelfService)
    {

        Title = new CommonLib.Models.ReadableString(magazine.Name);
        dialogService = iFileManagerDialogService;
        bookshelfService = iDolphinBookshelfService;
        this.magazine = magazine;
        // Starts the checkbox from the magazine's stored flag, so it matches the subscription
        // before any toggle.
        IsItemChecked = magazine.IsSubscribed;
        CheckboxCommand = new CommonLib.Utils.DelegateCommand(OnCheckboxCommand, null);
    }

    public override void TriggerItem()
    {
        if (magazine.IsSubscribed)
        {
            var confirmMessage = string.Format(UiStrings.UnsubscribeConfirmFormat(), magazine.Name);
            // Answering no resets the checked state to subscribed.
            dialogService.ShowYesNoDialog(confirmMessage, magazine.Name, () => Unsubscribe(), () => KeepSubscribed(), System.Windows.MessageBoxImage.None, System.Windows.MessageBoxResult.Yes);
            return;
        }
        var state = new SubscribeDialogState();
        state.owner = this;
        state.message = string.Format(UiStrings.SubscribeConfirmFormat(), magazine.Name);
        // Answering yes goes through a small state object holding this item and the prompt text.
        dialogService.ShowYesNoDialog(state.message, magazine.Name, () => state.Confirm(), () => KeepUnsubscribed(), System.Windows.MessageBoxImage.None, System.Windows.MessageBoxResult.Yes);
    }

    private void SetSubscribed(bool subscribed)
    {
        magazine.IsSubscribed = subscribed;
        IsItemChecked = subscribed;
    }

    private void OnCheckboxCommand(object parameter)
    {
        TriggerItem();
    }

    private void Unsubscribe()
    {
        // Issues are deleted only after the service reports a successful unsubscribe; on failure
        // the item stays marked subscribed.
        if (bookshelfService.UnsubscribeToMagazine(magazine))
        {
            bookshelfService.DeleteIssues(magazine.Issues, magazine.Handle.Id);
            dialogService.ShowGenericMessageBox(UiStrings.UnsubscribeSucceededMessage());
            SetSubscribed(false);
            return;
        }
        dialogService.ShowGenericMessageBox(UiStrings.UnsubscribeFailedMessage());
        SetSubscribed(true);
    }

    private void KeepSubscribed()
    {
        SetSubscribed(true);
    }

    private void KeepUnsubscribed()
    {
        SetSubscribed(false);
    }

    private sealed partial class SubscribeDialogState
    {
        public string message;
        public MagazineSubscriptionItem owner;

        /// <summary>
        /// Subscribes to the magazine; a refusal keeps it unsubscribed.
        /// </summary>
        public void Confirm()
        {
            // The service's boolean result is written directly to both the magazine flag and the
            // checkbox.
            owner.SetSubscribed(owner.bookshelfService.SubscribeToMagazine(owner.magazine));
        }
    }
}
