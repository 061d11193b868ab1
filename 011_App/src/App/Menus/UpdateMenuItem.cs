/*
 * Presents one UpdateInfo as a menu item whose title joins the name, the current version and the
 * detailed status, plus a release-notes label when the update has a non-empty source path. Setting
 * Update recomputes HasReleaseNotes, UpdateStatus and the title in that order. Triggering the item
 * opens the source file in a dialog, or shows a message if the file is missing.
 */
namespace App.Menus
{
    using System.Text;
    using System.Windows;
    using App.Menus;
    using CommonLib.Models;
    using CommonLib.Services.Interfaces;
    using CommonLib.ViewModels;

    public sealed class UpdateMenuItem : AbstractBaseMenuItemViewModel
    {
        private UpdateInfo _update;

        private bool _hasReleaseNotes;

        private readonly IDialogService _dialogService;

        private string _updateStatus = string.Empty;

        public UpdateInfo Update
        {
            get
            {
                return _update;
            }
            set
            {
                _update = value;
                // This must be set before BuildTitle runs, because BuildTitle reads
                // HasReleaseNotes to decide whether to add the release-notes label.
                HasReleaseNotes = !string.IsNullOrEmpty(value.GetSource());
                UpdateStatus = _update.GetStatusMessage();
                base.Title = BuildTitle(value);
                OnPropertyChanged(StringResources.GetString(-611975841));
            }
        }

        public string UpdateStatus
        {
            get
            {
                return _updateStatus;
            }
            set
            {
                RaiseAndSetIfChanged(ref _updateStatus, value, StringResources.GetString(-611975862));
            }
        }

        public bool HasReleaseNotes
        {
            get
            {
                return _hasReleaseNotes;
            }
            set
            {
                RaiseAndSetIfChanged(ref _hasReleaseNotes, value, StringResources.GetString(-611975873));
            }
        }

        public static string ReleaseNotesText => ResourceStrings.GetText031();

        public UpdateMenuItem(IDialogService dialogService, UpdateInfo updateInfo)
        {
            // Assigning the property runs the setter, which dereferences updateInfo, so a null
            // argument throws here. _dialogService is assigned afterwards, which is fine because
            // the setter does not use it.
            Update = (_update = updateInfo);
            _dialogService = dialogService;
        }

        private ReadableString BuildTitle(UpdateInfo updateInfo)
        {
            StringBuilder builder = new StringBuilder();
            // Each of the three parts is followed by the same separator string, which comes before
            // the optional release-notes label.
            builder.Append(updateInfo.Name + StringResources.GetString(-611990239)).Append(updateInfo.CurrentVersion + StringResources.GetString(-611990239)).Append(updateInfo.GetDetailedStatusMessage() + StringResources.GetString(-611990239));
            if (HasReleaseNotes)
            {
                builder.Append(ReleaseNotesText);
            }
            return (ReadableString)builder.ToString();
        }

        public override void TriggerItem()
        {
            // Without release notes, triggering the item does nothing.
            if (HasReleaseNotes)
            {
                // The path is only checked here and not when Update is set, so the release-notes
                // label can appear for a file that is not present.
                if (!System.IO.File.Exists(_update.GetSource()))
                {
                    _dialogService.ShowGenericMessageBox(ResourceStrings.GetText085());
                    return;
                }
                // The dialog title is formatted with the update name, and the source path is
                // passed as a navigation parameter.
                _dialogService.ShowDialog(typeof(VoicePreviewDialogViewModel), string.Format(ResourceStrings.GetReleaseNotesTitle(), _update.Name), new NavigationParameters
                {
                    {
                        StringResources.GetString(-611975899),
                        _update.GetSource()
                    }
                });
            }
        }
    }
}
