/*
 * View model for the provider login page. Navigation supplies a LoginMenuItem, from which the
 * content provider and a heading are taken; leaving the page clears the stored user name and
 * password. Authenticate stores the credentials and opens a please-wait dialog that runs
 * RunLoginFlow. That flow logs in through the bookshelf service, closes the dialog, navigates back
 * and shows a welcome message. On missing input or a DolphinLoginFailedException it instead closes
 * the dialog and shows a login error. The cancel command is created here, while the authenticate
 * and show-password commands are left for the view to assign.
 */
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Exceptions;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;
using System.Threading.Tasks;
using System.Windows;
using FileManagerLib.Services.Interface;
using CommonLib.Resources;
using Zaltaria.NLogger;

namespace App.Bookshelf
{
    public sealed class LoginViewModel : NavigationAwareViewModel
    {
        #region Properties

        /// <summary>
        /// Set only in OnNavigatedTo; while it is null, every login attempt takes the failure path.
        /// </summary>
        ContentProvider _contentProvider;
        readonly IDolphinBookshelfService _dolphinBookshelfService;
        readonly IFileManagerDialogService fileManagerDialogService;

        DelegateCommand authenticateCommand;
        public DelegateCommand AuthenticateCommand
        {
            get { return authenticateCommand; }
            set
            {
                authenticateCommand = value;
            }
        }

        DelegateCommand cancelCommand;
        public DelegateCommand CancelCommand 
        {
            get
            {
                return cancelCommand;
            }
            set
            {
                cancelCommand = value;
            }
        }

        DelegateCommand showPasswordCommand;
        public DelegateCommand ShowPasswordCommand
        {
            get
            {
                return showPasswordCommand;
            }
            set
            {
                showPasswordCommand = value;
            }
        }

        DelegateCommand showPasswordEnterCommand;
        public DelegateCommand ShowPasswordEnterCommand
        {
            get
            {
                return showPasswordEnterCommand;
            }
            set
            {
                showPasswordEnterCommand = value;
            }
        }

        string name;
        public string ProviderLogin
        {
            get => name;
            set
            {
                // Each setter raises a change notification even when the value is unchanged.
                name = value;
                OnPropertyChanged(nameof(ProviderLogin));
            }
        }
        string username;
        public string UserName
        {
            get => username;
            set
            {
                username = value;
                OnPropertyChanged(nameof(UserName));
            }
        }

        string password;
        public string Password
        {
            get => password;
            set
            {
                password = value;
                OnPropertyChanged(nameof(Password));
            }
        }

        public static string LoginLabel => UiStrings.LoginLabel;
        public static string CancelLabel => CommonLib.Resources.strings.Cancel;

        public static string LoginHint => UiStrings.GetLoginHint();

    #endregion

    #region Constructors
    /// <summary>
    /// The menu item that opened this page; its check state is cleared when the user cancels.
    /// </summary>
    private LoginMenuItem loginMenuItem;
    public LoginViewModel(IDolphinBookshelfService dolphinBookshelfService, INavigationService navigationService, IFileManagerDialogService fileManagerDialogService) : base(navigationService)
        {
            _dolphinBookshelfService = dolphinBookshelfService;
            this.fileManagerDialogService = fileManagerDialogService;
            CancelCommand = new DelegateCommand(onCancel);
        }
        private void onCancel(bool checkIfItemChecked)
        {
            if (loginMenuItem != null)
            {
                loginMenuItem.IsItemChecked = checkIfItemChecked;
            }
        }
        /// <summary>
        /// Passes false, which unchecks the originating menu item, then navigates back in the main
        /// region.
        /// </summary>
        private void onCancel(object x)
        {
            onCancel(false);
            _navigationService.NavigateBack(RegionType.Main);
        }
        #endregion

        #region NavigationAwareViewModel Implementation
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

            // The menu item is read under a key produced by StringDecoder.bfz. If the parameter is
            // missing or of another type, the provider, menu item and heading from any earlier
            // visit stay in place.
            var navParam = navigationContext.NavigationParameters?[StringDecoder.bfz(21317251)] as LoginMenuItem;
           
            if (navParam != null)
            {
                _contentProvider = navParam.Provider;
                loginMenuItem = navParam;
                // UiStrings.ProviderLogin is used as a format string whose placeholder receives
                // the provider name.
                ProviderLogin = string.Format(UiStrings.ProviderLogin, _contentProvider.Name);
            }             
        }
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Clearing both fields on leave keeps credentials from staying in the view model
            // between visits.
            UserName = string.Empty;
            Password = string.Empty;
        }

        #endregion

        #region Methods
        public void Authenticate(string username, string password)
        {
            UserName = username;
            Password = password;
            // RunLoginFlow reads UserName and Password, so both must be stored before the dialog
            // starts it.
            fileManagerDialogService.ShowPleaseWaitDialog(UiStrings.GetPleaseWaitMessage(), RunLoginFlow);
        }

        public void GoBack()
        {
            _navigationService.NavigateBack(RegionType.Main);
        }

        private async Task CloseDialogAndNotify()
        {
            await fileManagerDialogService.CloseDialog(false);
            fileManagerDialogService.ShowGenericMessageBox(UiStrings.GetLoginErrorMessage());
        }
        private async Task RunLoginFlow()
        {
            bool loginFailed = false;
            try
            {
                // A missing provider, or an empty user name or password, skips the service call
                // and goes to the failure path.
                if (_contentProvider != null && !string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(Password))
                {
                    await _dolphinBookshelfService.LoginAsync(_contentProvider.Id, UserName, Password, true);
                    // On success the dialog is closed before navigating back, and only then is the
                    // welcome message shown.
                    await fileManagerDialogService.CloseDialog(false);
                    GoBack();
                    fileManagerDialogService.ShowGenericMessageBox(UiStrings.GetWelcomeMessage());
                }
                else
                {
                    loginFailed = true;
                }
            }
            catch (DolphinLoginFailedException ex)
            {
                NLogger.Error(UiStrings.GetLoginErrorMessage(), ex, nameof(LoginViewModel));
                loginFailed = true;
            }
            // Both the validation failure and the caught login exception end in the same
            // close-and-notify step.
            if (loginFailed)
            {
                await CloseDialogAndNotify();
            }
        }
        #endregion
    }
}
