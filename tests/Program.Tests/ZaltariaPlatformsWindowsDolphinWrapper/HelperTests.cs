using System.Net;
using System.Net.Sockets;
using Microsoft.Extensions.DependencyInjection;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.DI;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Helpers;

namespace Program.Tests.ZaltariaPlatformsWindowsDolphinWrapper;

public class HelperTests
{
    [Fact]
    public void TheDownloadLocationIsTheLongestOfTheAskedFormatOrElseTheFirst()
    {
        // The content types are the tables' hidden strings, which give back their ids' digits.
        var daisy = new Location("-1361286325", "daisy", false, 1);
        var dd = new Location("-1361286351", "dd", false, 1);
        var longerDd = new Location("-1361286351", "dd-longer", false, 1);
        List<Location> locations = [daisy, dd, longerDd];

        Assert.Same(longerDd, FileFormatSupportHelper.GetLocationFromFormatType(locations, "Dd"));
        Assert.Same(daisy, FileFormatSupportHelper.GetLocationFromFormatType(locations, "Pdb"));
    }

    [Fact]
    public async Task TheLookupReportsTheStatusALoopbackServerAnswers()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // Not disposed: after Stop, disposing binds the port again to remove the prefix, which fails while the port's
        // connections linger.
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        _ = Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                var context = await listener.GetContextAsync();
                context.Response.StatusCode = context.Request.Url!.AbsolutePath == "/book" ? 200 : 404;
                context.Response.Close();
            }
        });
        using var services = new ServiceCollection().AddDolphin().BuildServiceProvider();
        var lookup = services.GetRequiredService<ILookupService>();

        var found = await lookup.LookupAsync($"http://127.0.0.1:{port}/book");
        Assert.Equal((true, HttpStatusCode.OK), (found.IsSuccess(), found.StatusCode));
        var missing = await lookup.LookupAsync($"http://127.0.0.1:{port}/other");
        Assert.Equal((false, HttpStatusCode.NotFound), (missing.IsSuccess(), missing.StatusCode));
        listener.Stop();
        var closed = await lookup.LookupAsync($"http://127.0.0.1:{port}/book");
        Assert.Equal((false, HttpStatusCode.InternalServerError), (closed.IsSuccess(), closed.StatusCode));
    }
}
