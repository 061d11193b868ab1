/*
 * Runs the generic host as a Windows service: OnStart starts the host, OnStop blocks until the
 * host has stopped, and on a user logon it resolves ILanguageRegistryFixer from the host's
 * services to translate product names for that session.
 */
using CommonLib.Models.PipeMessages;
using Zaltaria.NLogger;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.ServiceProcess;
using System.Runtime.Versioning;
using Windows.System.Power;

internal sealed class HostService : ServiceBase
{
    private readonly IHost Host;
    public HostService(IHost host)
    {
        Host = host;
        ServiceName = "Zaltaria Smart Edition Update service";
        // Without this flag the service manager does not deliver session events, so
        // OnSessionChange and the logon translation would never run.
        CanHandleSessionChangeEvent = true;
    }

    protected override void OnStart(string[] args)
    {
        Host.Start();
    }

    protected override void OnStop()
    {
        Host.StopAsync().GetAwaiter().GetResult();
    }


    protected override async void OnSessionChange(SessionChangeDescription changeDescription)
    {
        base.OnSessionChange(changeDescription);
        if (changeDescription.Reason == SessionChangeReason.SessionLogon)
        {
            NLogger.Info("User logging on, translating product names");
            var languageRegistryFixer = Host.Services.GetRequiredService<ILanguageRegistryFixer>();
            await languageRegistryFixer.TranslateProductNamesAsync((uint)changeDescription.SessionId);
        }
    }
}
