using System.Net;
using System.Net.Sockets;
using CommonLib.DI;
using CommonLib.Services.Processes.Events;
using CommonLib.Services.Processes.Interfaces;
using DeviceStandIn;
using Microsoft.Extensions.DependencyInjection;
using STM32Communications.DI;
using STM32Communications.Hid.Interfaces;
using UpdateLib.DI;
using Settings = UpdateLib.Properties.Settings;

namespace Program.Tests.UpdateLib;

/// <summary>
/// Serves stubs/UpdateFeed on a loopback port and points UpdateLib's settings at it, with a fresh
/// data folder. The settings are the library's own, so the tests that use them share a collection, with the other
/// tests that write the test host's user settings file.
/// Installers run through Installers, which records each one and lets it exit with 0.
/// </summary>
public sealed class UpdateFeed : IDisposable
{
    private readonly HttpListener _listener = new();
    private readonly string _dataFolder = Directory.CreateTempSubdirectory().FullName;

    public UpdateFeed(bool serving = true)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Settings.Default.AppcastUrl = $"http://127.0.0.1:{port}/appcast.json";
        Settings.Default.DataFolder = _dataFolder;
        if (serving)
        {
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
            _ = Task.Run(ServeAsync);
        }
        Services = new ServiceCollection()
            .RegisterUpdateLibServices()
            .RegisterCommonLibServices(false)
            .RegisterSTM32CommunicationsLibServices()
            .AddSingleton<IHidProtobufDeviceFactory>(new BrailleDeviceFactory(null))
            .AddSingleton<IProcessService>(Installers)
            .BuildServiceProvider();
    }

    public ServiceProvider Services { get; }

    public RecordedProcesses Installers { get; } = new();

    public static string Folder
    {
        get
        {
            var directory = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(directory.FullName, "stubs", "UpdateFeed")))
            {
                directory = directory.Parent!;
            }
            return Path.Combine(directory.FullName, "stubs", "UpdateFeed");
        }
    }

    /// <summary>
    /// Records the assets as installed, as UpdateLib keeps them.
    /// </summary>
    public void Install(string json) => File.WriteAllText(Path.Combine(Settings.Default.DataFolder, "installed.json"), json);

    private async Task ServeAsync()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await _listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            string file = Path.Combine(Folder, context.Request.Url!.AbsolutePath.TrimStart('/'));
            if (File.Exists(file))
            {
                byte[] content = await File.ReadAllBytesAsync(file);
                context.Response.ContentLength64 = content.Length;
                await context.Response.OutputStream.WriteAsync(content);
            }
            else
            {
                context.Response.StatusCode = 404;
            }
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        Services.Dispose();
        // Close alone: after Stop, Close binds the port again to remove the prefix, which fails while the port's
        // connections linger.
        _listener.Close();
        Directory.Delete(_dataFolder, true);
    }

    public sealed class RecordedProcesses : IProcessService
    {
        public List<string> Started { get; } = [];

        public IProcessHandle StartProcess(string filePath) => StartProcess(filePath, []);
        public IProcessHandle StartProcess(string filePath, List<string> arguments) => StartProcess(filePath, arguments, true);
        public IProcessHandle StartProcess(string filePath, List<string> arguments, bool useShell)
        {
            var handle = CreateProcess(filePath, arguments, useShell);
            handle.Start();
            return handle;
        }
        public IProcessHandle CreateProcess(string filePath) => CreateProcess(filePath, []);
        public IProcessHandle CreateProcess(string filePath, List<string> arguments) => CreateProcess(filePath, arguments, true);
        public IProcessHandle CreateProcess(string filePath, List<string> arguments, bool useShell) =>
            new ExitedProcess(() => Started.Add(string.Join(" ", [filePath, .. arguments])));
    }

    private sealed class ExitedProcess(Action started) : IProcessHandle
    {
        public int Id => 0;
        public string Name => string.Empty;
        public bool HasExited => true;
        public int? ExitCode => 0;
        public event EventHandler<ProcessExitedEventArgs> Exited { add { } remove { } }
        public void Kill() { }
        public void Start() => started();
        public void WaitForExit() { }
        public Task WaitForExitAsync(CancellationToken cancellationToken = default) => Task.CompletedTask;
        public void Dispose() { }
    }
}
