/*
 * Drives a progress dialog that downloads and installs a voice, or replaces an installed one with
 * it. OnNavigatedTo reads both voices from the navigation parameters and starts one of the two
 * async methods without awaiting it. Both methods use a download strategy the factory picks for
 * the target voice. They report each step through OnProgress, which switches the dialog between a
 * determinate and an indeterminate bar. Each run closes the dialog with a success flag. When
 * replacing, a running NVDA is stopped before the install and started again afterwards.
 */
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using Zaltaria.NLogger;
using UpdateLib.Extensions;
using UpdateLib.Models.Acapela;
using UpdateLib.Models.Builds;
using UpdateLib.Models.Enums;
using UpdateLib.Services;
using UpdateLib.Services.Assets.ScreenReader.Interfaces;
using UpdateLib.Services.DownloadStrategies.Interfaces;

namespace App.Menus;

public sealed class VoiceInstallDialogViewModel : ProgressDialogViewModel
{
    private readonly IDownloadStrategyFactory _downloadStrategyFactory;
    private readonly IScreenReaderService _screenReaderService;
    private readonly IAcapelaAddonService _acapelaAddonService;
    public VoiceInstallDialogViewModel(
        IScreenReaderService screenReaderService,
        IAcapelaAddonService acapelaAddonService,
        IDownloadStrategyFactory downloadStrategyFactory,
        IDialogService dialogService,
        INavigationService navigationService
        )
        : base(dialogService, navigationService)
    {
        _downloadStrategyFactory = downloadStrategyFactory;
        _screenReaderService = screenReaderService;
        _acapelaAddonService = acapelaAddonService;
        // Starts with a determinate bar; OnProgress switches the mode per step later.
        WithProgressBar = true;
    }

    public override void OnNavigatedTo(NavigationContext navigationContext)
    {
        Voice? targetVoice = null;
        InstalledVoice? installedVoice = null;
        navigationContext.NavigationParameters?.TryGetValue(StringResources.GetString(-611975513), out targetVoice);
        navigationContext.NavigationParameters?.TryGetValue(StringResources.GetString(-611975550), out installedVoice);
        // Without a target voice there is nothing to install, so the dialog closes with a false
        // result.
        if (targetVoice is null)
        {
            CloseDialog(false);
            return;
        }
        // An installed voice in the parameters selects the replace path; otherwise the voice is
        // simply downloaded and installed.
        if (installedVoice is not null)
        {
            ReplaceVoiceAsync(targetVoice, installedVoice);
            return;
        }
        DownloadAndInstallVoiceAsync(targetVoice);
    }

    public async Task DownloadAndInstallVoiceAsync(Voice targetVoice)
    {
        var downloadStrategy = _downloadStrategyFactory.GetDownloadStrategy(targetVoice);
        try
        {
            // The path returned by the download feeds InstallAsync, and the install's boolean
            // becomes the dialog result.
            string downloadPath = await downloadStrategy.DownloadAsync(targetVoice, OnProgress);
            bool installed = await downloadStrategy.InstallAsync(targetVoice, downloadPath, OnProgress);
            CloseDialog(installed);
        }
        catch (Exception exception)
        {
            // Any exception from download or install is logged with the voice name and closes the
            // dialog as failed.
            NLogger.Error($"Erreur lors de l'installation de la voix : {targetVoice.Name}", exception, nameof(DownloadAndInstallVoiceAsync));
            CloseDialog(false);
        }
    }

    public async Task ReplaceVoiceAsync(Voice targetVoice, InstalledVoice installedVoice)
    {
        // NVDA's state is captured before any work, so the finally block restarts it only if it
        // was running at the start.
        bool wasNvdaRunning = _screenReaderService.IsNvdaRunning();
        var downloadStrategy = _downloadStrategyFactory.GetDownloadStrategy(targetVoice);
        try
        {
            string downloadPath = await downloadStrategy.DownloadAsync(targetVoice, OnProgress);
            // NVDA is stopped only after the download finishes. The Cancel step shows an
            // indeterminate bar while it stops.
            if (wasNvdaRunning)
            {
                OnProgress(targetVoice, ProgressSteps.Cancel, default);
                // If NVDA cannot be stopped, the install is skipped and the dialog fails. The
                // finally block still calls StartNvda, since wasNvdaRunning is true.
                if (!await _screenReaderService.StopNvdaAsync())
                {
                    NLogger.Warn("Arrêt de NVDA impossible sur le poste, il faut le fermer manuellement.", nameof(DownloadAndInstallVoiceAsync));
                    CloseDialog(false);
                    return;
                }
            }
            if (!await downloadStrategy.InstallAsync(targetVoice, downloadPath, OnProgress))
            {
                CloseDialog(false);
                return;
            }
            // The old voice is removed only after the new one installed successfully; a failed
            // install leaves it in place.
            _acapelaAddonService.RemoveVoice(installedVoice);
            CloseDialog(true);
        }
        catch (Exception exception)
        {
            NLogger.Error($"Erreur lors de l'installation de la voix : {targetVoice.Name}", exception, nameof(DownloadAndInstallVoiceAsync));
            CloseDialog(false);
        }
        finally
        {
            // Runs on every exit: success, failed stop, failed install or exception.
            if (wasNvdaRunning)
            {
                _screenReaderService.StartNvda();
            }
        }
    }

    private void CloseDialog(bool result)
    {
        _dialogService.CloseDialog(ResourceStrings.GetText116(), result);
    }

    private void OnProgress(IVersionableAsset asset, ProgressSteps step, double progress)
    {
        // Download shows a determinate bar, while Cancel and Install switch to an indeterminate
        // one; other steps keep the current mode.
        switch (step)
        {
            case ProgressSteps.Download:
                WithProgressBar = true;
                break;
            case ProgressSteps.Cancel:
            case ProgressSteps.Install:
                WithInfiniteProgressBar = true;
                break;
        }
        // The progress value is written for every step; the Cancel call passes default, so the
        // value becomes 0.
        ProgressMessage = step.ToResource() + ". Voix : " + asset.Description;
        ProgressBarValue = progress;
    }
}
