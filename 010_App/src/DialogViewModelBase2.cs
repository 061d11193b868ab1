using System.Threading.Tasks;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using FileManagerLib.Services.Interface;

/// <summary>
/// Base of the download dialogs: a progress dialog that downloads through the shared download
/// service and shows its progress.
/// </summary>
public abstract class DialogViewModelBase2 : ProgressDialogViewModel
{
    protected readonly ViewModelContext _downloadService;

    protected DialogViewModelBase2(INavigationService navigationService, IFileManagerDialogService fileManagerDialogService, ViewModelContext viewModelContext)
        : base(fileManagerDialogService, navigationService)
    {
        _downloadService = viewModelContext;
    }

    public abstract void ReleaseDownload();

    public abstract Task DownloadBookAsync();

    /// <summary>
    /// Cancelling stops the download under way.
    /// </summary>
    protected override void ExecuteCancel()
    {
        ReleaseDownload();
        base.ExecuteCancel();
    }

    protected void OnDownloadProgressChanged(object sender, double progress)
    {
        ProgressBarValue = progress;
    }
}
