using System.Threading.Tasks;

internal interface IReaderPlayer : System.IDisposable
{
    event BookNavigator.NavigationHandler<ReaderNavigationEventArgs> ModeNavigated;
    event System.EventHandler<StateChangedEventArgs> PlayerStateChanged;

    bool Pause();

    bool IsAudioPlaying();

    /// <summary>
    /// Steps the audio speed; completes with the new speed step, or null when the speed is at its
    /// limit.
    /// </summary>
    Task<System.Nullable<int>> ChangeSpeedAsync(bool increase);

    bool SeekToPosition(double position);

    void JumpBack(Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.ReaderNavigationMode mode);

    void JumpAhead(Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.ReaderNavigationMode mode);

    /// <summary>
    /// The async variant takes the direction; the jumps carry theirs in their names.
    /// </summary>
    Task ApplyNavigationModeAsync(Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.ReaderNavigationMode mode, bool forward);
}
