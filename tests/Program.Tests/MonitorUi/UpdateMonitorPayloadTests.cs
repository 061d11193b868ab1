using System.Text.Json;
using CommonLib.Helpers;
using CommonLib.Models.Updates.Enums;
using CommonLib.Models.Updates.Payload;

namespace Program.Tests.MonitorUi;

public class UpdateMonitorPayloadTests
{
    [Fact]
    public void ThePayloadTheControlCenterSendsReadsBackInTheMonitorWithEachState()
    {
        foreach (UpdateMonitorState state in Enum.GetValues<UpdateMonitorState>())
        {
            // UpdateMonitorController.HandleAsync sends JsonSerializer.Serialize(payload);
            // UpdateMonitorViewModel.ReceiveLoopAsync reads it with JsonHelper.SafeDeserialize.
            string json = JsonSerializer.Serialize(new UpdateMonitorPayload
            {
                DownloadMessage = "Installing",
                DownloadProgressText = "42%",
                DownloadProgressValue = 42.5,
                State = state,
                IsRestartRequired = true
            });

            var received = JsonHelper.SafeDeserialize<UpdateMonitorPayload>(json)!;

            Assert.Equal(state, received.State);
            Assert.Equal("Installing", received.DownloadMessage);
            Assert.Equal("42%", received.DownloadProgressText);
            Assert.Equal(42.5, received.DownloadProgressValue);
            Assert.True(received.IsRestartRequired);
            Assert.False(received.CloseMonitoringApp);
        }

        var close = JsonHelper.SafeDeserialize<UpdateMonitorPayload>(JsonSerializer.Serialize(new UpdateMonitorPayload { CloseMonitoringApp = true }))!;
        Assert.True(close.CloseMonitoringApp);
    }
}
