using System;
using System.Threading.Tasks;
using App.Bookshelf;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using DelegateCommand = CommonLib.Utils.DelegateCommand;

public abstract partial class ProgressDialogBase : CommonLib.ViewModels.ProgressDialogViewModel
{
    protected readonly IContentService contentService;

    public abstract void OnCancelRequested();

    public abstract Task RunProgressAsync();

    public ProgressDialogBase(INavigationService navigationService, IDialogService dialogService, IContentService contentService)
        : base(dialogService, navigationService)
    {
        this.contentService = contentService;
        // The dialog opens at zero and can be cancelled from the start. It shows a progress bar
        // with no percentage text.
        ProgressBarValue = 0;
        ProgressMessage = UiStrings.LoadingProgress;
        CancelContent = CommonLib.Resources.strings.Cancel;
        CancelCommand = new DelegateCommand(OnCancelLoading);
        WithProgressBar = true;
        IsCancellable = true;
        ShowProgressBarText = false;
    }

    public DelegateCommand CancelCommand { get; init; }

    /// <summary>
    /// Work starts as soon as the dialog is navigated to. Because this is async void, navigation
    /// does not wait for RunProgressAsync to finish.
    /// </summary>
    public override async void OnNavigatedTo(NavigationContext? navigationContext)
    {
        await RunProgressAsync();
    }

    private void OnCancelLoading(object parameter) => OnCancelRequested();

    /// <summary>
    /// The download's progress shows on the bar.
    /// </summary>
    protected void OnProgressBarChanged(object sender, double progress) => ProgressBarValue = progress;
}
