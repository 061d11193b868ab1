/*
 * Runs the base application startup and then attaches the handlers inherited from BaseApplication.
 */
using CommonLib.Views;
using System.Windows;

namespace MonitorUi;

public sealed partial class MonitorApplication : BaseApplication
{
    public MonitorApplication()
    {
    }

    protected override void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);
        AttachHandlers();
    }
}
