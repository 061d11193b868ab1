using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;
using VictorReader.Properties;

internal sealed partial class ReaderSpeedController : IReaderPlayer, IDisposable
{
    /// <summary>
    /// Maps speed to a step offset from normal speed: 0.25 per step, from 0.5 (-2) to 3.0 (8).
    /// Multiples of 0.25 are exact in binary, so stepped values hit these keys as long as the
    /// starting speed is itself a key.
    /// </summary>
    private static readonly Dictionary<double, int> SpeedSteps = new Dictionary<double, int>
    {
        { 0.5, -2 },
        { 0.75, -1 },
        { 1d, 0 },
        { 1.25, 1 },
        { 1.5, 2 },
        { 1.75, 3 },
        { 2d, 4 },
        { 2.25, 5 },
        { 2.5, 6 },
        { 2.75, 7 },
        { 3d, 8 }
    };

    private readonly IDolphinReaderService _readerService;
    private double _speed;
    private bool _isDisposed;

    public event BookNavigator.NavigationHandler<ReaderNavigationEventArgs>? ModeNavigated;

    public event EventHandler<StateChangedEventArgs>? PlayerStateChanged;

    public ReaderSpeedController(IDolphinReaderService readerService)
    {
        _readerService = readerService;
        _speed = Settings.GetInstance().AudioSpeed;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Steps the speed by 0.25 within 0.5 to 3.0 and returns the new step.
    /// At 3.0, increasing leaves the speed unchanged, beeps and returns null.
    /// </summary>
    public async Task<int?> ChangeSpeedAsync(bool increase)
    {
        double newSpeed = increase ? Math.Min(_speed + 0.25, 3d) : Math.Max(_speed - 0.25, 0.5);
        // The tolerance treats a clamped, unchanged speed as no change.
        if (Math.Abs(newSpeed - _speed) > 0.001)
        {
            SetSpeed(newSpeed);
            // Reaching normal speed plays a cue, and the method returns only after a further 300
            // ms.
            if (newSpeed == 1d)
            {
                SoundPlayer.GetInstance().PlayNormalSpeedSound();
                await Task.Delay(300);
            }
            // For example, going from 1.25 to 1.5 returns 2.
            return SpeedSteps[newSpeed];
        }

        NLogger.Debug(StringDecoder.Decode(21309061));
        System.Media.SystemSounds.Beep.Play();
        return null;
    }

    private async Task RaiseNavigationAsync(ReaderNavigationMode mode, bool succeeded)
    {
        // Copied to a local so that an unsubscribe between the check and the call cannot leave a
        // null handler.
        BookNavigator.NavigationHandler<ReaderNavigationEventArgs>? handler = ModeNavigated;
        if (handler != null)
        {
            await handler.Invoke(this, new ReaderNavigationEventArgs(mode, succeeded));
        }
    }

    public async Task ApplyNavigationModeAsync(ReaderNavigationMode mode, bool forward)
    {
        NLogger.Info($"{StringDecoder.Decode(21309242)}{mode}{StringDecoder.Decode(21309221)}{forward}");
        // The reader service's result is passed on as the event's success.
        bool succeeded = _readerService.NavigationOfMode(mode, forward);
        await RaiseNavigationAsync(mode, succeeded);
        // Runs only after all awaited navigation handlers have finished.
        RefreshState();
    }

    public bool IsAudioPlaying() => _readerService.IsPlaying();

    /// <summary>
    /// Pauses the audio, so the reader moves by text; true when the audio stopped.
    /// </summary>
    public bool Pause()
    {
        bool stopped = _readerService.Stop();
        RefreshState();
        return stopped;
    }

    /// <summary>
    /// Plays when the audio is stopped and pauses it when it plays; true when that worked.
    /// </summary>
    public bool Play()
    {
        bool done = _readerService.IsPlaying() ? _readerService.Stop() : _readerService.Play();
        RefreshState();
        return done;
    }

    public bool SeekToPosition(double position) => _readerService.RelativePositionNavigateTo(position);

    /// <summary>
    /// Jumps back by the time-jump mode.
    /// </summary>
    public void JumpBack(ReaderNavigationMode mode) => _readerService.NavigationOfMode(mode, false);

    /// <summary>
    /// Jumps ahead by the time-jump mode.
    /// </summary>
    public void JumpAhead(ReaderNavigationMode mode) => _readerService.NavigationOfMode(mode, true);

    /// <summary>
    /// The new speed plays at once and is kept in the settings.
    /// </summary>
    private void SetSpeed(double speed)
    {
        _speed = speed;
        _readerService.SetAudioSpeed(speed);
        Settings.GetInstance().AudioSpeed = speed;
        Settings.GetInstance().Save();
    }

    private void RefreshState() => PlayerStateChanged?.Invoke(this, new StateChangedEventArgs(_readerService.IsPlaying()));

    private void Dispose(bool disposing)
    {
        if (!_isDisposed && disposing)
        {
            ModeNavigated = null;
            PlayerStateChanged = null;
        }
        _isDisposed = true;
    }
}
