/*
 * Update monitor contract to start, send, set paused on or off, and handle an UpdateMonitorPayload
 * either synchronously or asynchronously.
 */
using System.Threading.Tasks;
using CommonLib.Models.Updates.Payload;

public interface IUpdateMonitor
{
    Task SendAsync();
    void Handle(UpdateMonitorPayload payload);
    Task HandleAsync(UpdateMonitorPayload payload);
    Task SetPausedAsync(bool paused);
    Task StartMonitorAsync();
}
