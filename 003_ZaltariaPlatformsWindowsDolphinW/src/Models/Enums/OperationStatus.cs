namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

/// <summary>
/// Aborted is 0, so an unset OperationStatus reads as Aborted, not Success.
/// </summary>
public enum OperationStatus
{
    Aborted,
    Failed,
    Success,
    // The names the reader service uses for the same outcomes.
    Cancel = Aborted,
    Failure = Failed
}
