namespace UpdateLib.Services.Interfaces
{
    /// <summary>
    /// The connected device's model, read once at start.
    /// </summary>
    public interface IDeviceModelProvider
    {
        bool IsQwertyModel { get; }

        Task InitializeAsync();
    }
}
