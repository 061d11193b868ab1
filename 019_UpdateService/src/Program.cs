/*
 * Sets up logging, builds a generic host with the update service's dependencies, and runs it
 * either directly in a console session or wrapped as a Windows service. CreateBuilder registers
 * the shared library services, the pipe server and client, the message handlers and the background
 * hosted services.
 */
using System.Diagnostics;
using System.ServiceProcess;
using CommonLib.DI;
using Zaltaria.NLogger;
using STM32Communications.DI;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using CommonLib.Models.PipeMessages.Nvda;
using CommonLib.Models.PipeMessages.Msi;
using CommonLib.Services.Processes.Interfaces;
using CommonLib.Helpers;
using UpdateService;

public sealed class Program
{
    public static void Main(string[] args)
    {
        // Logger statics are set before the host is built, so startup logging already uses the
        // service name and port.
        NLogger.APP_NAME = App.SERVICE;
        NLogger.UDP_PORT = UDPPorts.SERVICE;
        NLogger.IS_APP = false;

        var host = CreateBuilder(args).Build();

        // UserInteractive is false when started by the Service Control Manager, which selects the
        // ServiceBase path with the host wrapped in HostService.
        if (Environment.UserInteractive)
        {
            NLogger.Debug("Running in interactive mode");
            host.Run();
        }
        else
        {
            NLogger.Debug("Running as a windows service");
            HostService service = new(host);
            ServiceBase.Run(service);
        }
    }

    internal static HostApplicationBuilder CreateBuilder(string[] args)
    {
        HostApplicationBuilder builder = Host.CreateApplicationBuilder(args);

        builder.Services.RegisterCommonLibServices(true);
        builder.Services.RegisterSTM32CommunicationsLibServices();
        // As singletons, every consumer, NvdaUpdateHandler included, shares one pipe server and
        // one NVDA pipe client.
        builder.Services.AddSingleton<IUpdateListener, PipeServer>();
        builder.Services.AddSingleton<INvdaMessageSource, NvdaPipeClient>();
        builder.Services.AddSingleton<IServiceHandlerResolver, ServiceHandlerResolver>();
        builder.Services.AddSingleton<IAsyncMessageHandler<NvdaUpdateMessage>, NvdaUpdateHandler>();
        builder.Services.AddSingleton<IAsyncMessageHandler<MsiMessage>, MsiMessageHandler>();
        builder.Services.AddSingleton<ILanguageRegistryFixer, LanguageRegistryFixer>();
        builder.Services.AddSingleton<VersionRegistrySyncService>();
        // The factory returns the singleton registered above, so the running hosted service is the
        // same instance that other classes receive.
        builder.Services.AddHostedService<VersionRegistrySyncService>(serviceProvider => serviceProvider.GetRequiredService<VersionRegistrySyncService>());
        builder.Services.AddHostedService<PowerMonitorService>();
        return builder;
    }
}
