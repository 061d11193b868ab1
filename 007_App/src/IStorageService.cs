/// <summary>
/// Opens files in the running copy: the first copy listens for paths, a second one hands its
/// path over and opens nothing itself.
/// </summary>
public interface IStorageService
{
    void StartListening();

    void SendToRunningInstance(string fullPath);

    Task OpenAsync(string fullPath);

    void StopListening();
}
