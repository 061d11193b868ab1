/// <summary>
/// Names the graph settings that can be looked up one at a time, from boundary edges to grid, axis
/// and angle modes.
/// </summary>
public enum GraphOption
{
    LeftBoundary,
    RightBoundary,
    TopBoundary,
    BottomBoundary,
    ShowGridOnGraph,
    ShowGridOnTactilePreview,
    ShowAxisOnTactilePreview,
    XAxisLabel,
    YAxisLabel,
    AxisStep,
    AxisStepForTactilePreview,
    PolarMode,
    DegreeMode
}
