namespace UpdateLib.Models.Enums
{
    /// <summary>
    /// The step an asset's install has reached, reported with its progress.
    /// </summary>
    public enum ProgressSteps
    {
        Download,
        Install,
        Cancel
    }
}
