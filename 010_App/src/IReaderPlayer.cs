using System.Threading.Tasks;

internal interface IReaderPlayer : System.IDisposable
{
    event BookNavigator.NavigationHandler<ReaderNavigationEventArgs> ModeNavigated;
    event System.EventHandler<StateChangedEventArgs> PlayerStateChanged;

    bool IsNavigationEnabled();

    bool IsAudioPlaying();

    /// <summary>
    /// Completes with a nullable int, so callers must handle the case where no page is returned.
    /// </summary>
    Task<System.Nullable<int>> GetCurrentPageAsync(bool refresh);

    bool SeekToPosition(double position);

    void ApplyNavigationMode(Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.ReaderNavigationMode mode);

    void SetNavigationMode(Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.ReaderNavigationMode mode);

    /// <summary>
    /// The async variant takes an announce flag. The sync methods have no such flag.
    /// </summary>
    Task ApplyNavigationModeAsync(Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.ReaderNavigationMode mode, bool announce);
}
