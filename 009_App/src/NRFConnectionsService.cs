/// <summary>
/// Base of the services over the device's nRF radio: InitializeAsync runs the service's own
/// initialization and tells whether the service is ready.
/// </summary>
public abstract class NRFConnectionsService
{
    public Task<bool> InitializeAsync()
    {
        return InitializeAsyncCore();
    }

    protected abstract Task<bool> InitializeAsyncCore();
}
