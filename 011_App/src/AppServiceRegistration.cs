/*
 * Builds the application's dependency-injection setup as an extension method on
 * IServiceCollection. It registers the main window through a factory, a hosted service, the
 * services of several libraries, and a set of interface-to-implementation pairs. After that it
 * registers view models, most as singletons and a few as transients. Registration only records
 * types; no object is built until the container resolves it.
 */
using App.Menus;
using ControlCenter;
using ControlCenter.Sections.Notifications;
using CommonLib.DI;
using LicensingLib.DI;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using STM32Communications.DI;
using UpdateLib.DI;

internal static class AppServiceRegistration
{
	/// <summary>
	/// Returns the same collection it received, so callers can chain further registrations.
	/// </summary>
	public static IServiceCollection AddApplicationServices(this IServiceCollection services)
	{
		//Main
		services.AddSingleton<ControlCenterWindow>((serviceProvider) => new ControlCenterWindow() { DataContext = serviceProvider.GetRequiredService<ControlCenterViewModel>() });
		// The generic host starts every registered hosted service when it runs, so this service
		// starts with the application rather than on first use.
		services.AddHostedService<SessionEventService>();

		services.RegisterUpdateLibServices();
		services.RegisterLicensingLibService();
		services.RegisterCommonLibServices(false);
		services.RegisterDialogService();
		services.RegisterSTM32CommunicationsLibServices();

		// Each pair is a singleton, so every consumer of an interface shares one instance for the
		// container's lifetime.
		services.AddSingleton<IEventSource, CrashMonitor>();
		services.AddSingleton<ISettingsStore, UpdateViewModel>();
		services.AddSingleton<IMailSender, GraphMailSender>();
		services.AddSingleton<IRemoteFileStore, PipeServer>();
		services.AddSingleton<ILifecycle, TrayIconHost>();
		services.AddSingleton<IListStore, KeyboardLayoutManager>();
		services.AddSingleton<IBlobStorage, AudioPlayer>();
		services.AddSingleton<IAssetPublisher, UpdateInstallViewModel>();
		services.AddSingleton<IStartable, MainWindowHelper>();
		services.AddSingleton<IUpdateMonitor, UpdateMonitorController>();
		services.AddSingleton<IUpdateSettings, ControlCenterSettingsStore>();
		services.AddSingleton<IAssetUploader, UpdateScheduler>();
		services.AddSingleton<IRefreshable, StartupRunner>();

		// The window factory above resolves ControlCenterViewModel, so the window and any other
		// consumer share this one instance.
		services.AddSingleton<ControlCenterViewModel>();
		services.AddSingleton<UpdateMenuViewModel>();
		services.AddSingleton<WindowSwitcherViewModel>();
		services.AddSingleton<UpdatesAvailableViewModel>();
		services.AddSingleton<GlobalMenuPanelViewModel>();
		services.AddSingleton<TelteVexMenuViewModel>();
		services.AddSingleton<DialogMenuItemViewModel>();
		services.AddSingleton<KeyboardLayoutMenuViewModel>();
		services.AddSingleton<KeyboardLayoutMenuItem>();
		services.AddSingleton<VoiceMenuViewModel>();
		services.AddSingleton<SignInMenuViewModel>();
		services.AddSingleton<VoiceInstallDialogViewModel>();
		services.AddSingleton<AddInCheckMenuViewModel>();

		// Transient registrations give a fresh instance on each resolution, so state does not
		// carry over between uses.
		services.AddTransient<VoiceSelectionViewModel>();
		services.AddTransient<VoiceListMenuViewModel>();
		services.AddTransient<VoicePreviewDialogViewModel>();
		services.AddTransient<RenameProfileViewModel>();

		return services;
	}
}
