using CommonLib.Helpers;
using CommonLib.Utils;
using CommonLib.ViewModels;
using Zaltaria.NLogger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Threading;

namespace PowerMenu
{
    /// <summary>
    /// Menu item view model that represents an application item as a menu folder.
    /// </summary>
    public class FolderMenuItem : AbstractBaseMenuItemViewModel
    {
        private const string MODULENAME = nameof(FolderMenuItem) + ": ";
        private const string FUNCNAME = nameof(TriggerItem);

        protected readonly IRepositoryItemStore service;

        protected TextHolder application;
        protected ImageSource? icon;

        /// <summary>
        /// Constructor for FolderMenuItem.
        /// </summary>
        /// <param name="application">Top level application that this menu item represents, most of the time it's an Submenu</param>
        /// <param name="appManager">Application manager service.</param>
        public FolderMenuItem(TextHolder application, IRepositoryItemStore appManager)
        {
            this.application = application;
            Title = application.GetReadableText();
            service = appManager;
        }

        /// <summary>
        /// With loadIconNow true the thumbnail is loaded right away on the calling thread; false or null
        /// leaves Icon unset until LoadIconAsync runs.
        /// </summary>
        public FolderMenuItem(TextHolder application, IRepositoryItemStore appManager, bool? loadIconNow = false) : this(application, appManager)
        {
            if (loadIconNow != null && loadIconNow.Value)
            {
                if (this.application is ShellItem submenu)
                {
                    Icon = service.GetThumbnail(submenu);
                }
            }
        }

        public TextHolder Application
        {
            get => application;
            set
            {
                application = value;
                OnPropertyChanged(nameof(Application)); // Notify changes if needed
            }
        }

        public ImageSource? Icon
        {
            get => icon;
            set
            {
                icon = value;
                OnPropertyChanged(nameof(Icon)); // Notify WPF about changes
            }
        }

        public override void TriggerItem()
        {
            if (application is ShellItem submenu)
            {
                // An entry that fails to launch is removed from the pinned list.
                if (!service.Launch(submenu))
                {
                    NLogger.Debug(MODULENAME + "Navigating to folder " + Application.Name, FUNCNAME);
                    service.Unpin(submenu);
                }
            }
        }


        public IEnumerable<FolderMenuItem> GetChildItems()
        {
            // Throws for a non-ShellItem item or null Children; empty Children gives an empty
            // sequence. Children are built without loadIconNow, so their icons need LoadIconAsync.
            if (application is ShellItem menu && menu.Children != null)
                return menu.Children.Select(ToFolder) ?? Array.Empty<FolderMenuItem>();
            else
                throw new InvalidOperationException("Children can only be extracted from a submenu");
        }

        private FolderMenuItem ToFolder(ShellItem submenu)
        {
            return new FolderMenuItem(submenu, service);
        }

        public void LoadIconAsync()
        {
            // Returns at once; the thumbnail is fetched on a thread-pool thread.
            Task.Run(LoadIconInternalAsync);
        }

        private async Task LoadIconInternalAsync()
        {
            if (application is ShellItem submenu)
            {
                var iconSource = service.GetThumbnail(submenu);

                // A null thumbnail leaves the current Icon unchanged.
                if (iconSource != null)
                {
                    // A frozen image can be read by the dispatcher thread even though it was
                    // created here.
                    if (iconSource.CanFreeze)
                    {
                        iconSource.Freeze();
                    }

                    // Icon is set on the dispatcher so the change notice is raised on the UI
                    // thread, at background priority.
                    await DispatcherHelper.Dispatcher.BeginInvoke(() => Icon = iconSource, DispatcherPriority.Background);
                }
            }
        }
    }
}
