/*
 * Runs the startup steps when refreshed: it logs, starts the window and panel reveal controllers,
 * creates the desktop shortcut and upgrades settings left by an update. It then starts syncing the
 * device's modifier keys without waiting for that to finish. The sync reads settings only after
 * the upgrade has returned, and it logs and swallows a failure of the device call.
 */
using Zaltaria.NLogger;
using STM32Communications.STM32.Interfaces;
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using UpdateLib.Services.Interfaces;
namespace ControlCenter
{
    internal sealed class StartupRunner : IRefreshable
    {
        private readonly IEventSource eventSource;
        private readonly ISettingsStore settingsStore;
        private readonly ITelteVexPreferencesService homePreferencesService;
        private readonly IUpdateSettings updateSettings;
        private readonly IListStore listStore;
        private readonly ISTM32Manager stm32Manager;
        /// <summary>
        /// All six dependencies are stored as given; none is checked for null.
        /// </summary>
        public StartupRunner(ISTM32Manager stm32Manager, IEventSource eventSource, ISettingsStore settingsStore, ITelteVexPreferencesService homePreferencesService, IUpdateSettings updateSettings, IListStore listStore)
        {
            this.eventSource = eventSource;
            this.settingsStore = settingsStore;
            this.homePreferencesService = homePreferencesService;
            this.updateSettings = updateSettings;
            this.listStore = listStore;
            this.stm32Manager = stm32Manager;
        }
        public void Refresh()
        {
            global::Zaltaria.NLogger.NLogger.Info(StringLookup.Get(-611979591), StringLookup.Get(-611979413), 28);
            WindowRevealController.Start();
            PanelRevealController.Start();
            homePreferencesService.CreateDesktopShortcut();
            updateSettings.UpgradeSettingsAfterUpdate();
            // The task is discarded, so Refresh returns once the sync reaches its first incomplete
            // await; the list handling before that await still runs on this thread.
            _ = SyncModifierKeysAsync();
        }
        private async Task SyncModifierKeysAsync()
        {
            // While the control center update flag is set, the list is not loaded and the device's
            // modifier keys are left unchanged.
            if (updateSettings.GetControlCenterUpdate())
            {
                return;
            }
            global::Zaltaria.NLogger.NLogger.Info(StringLookup.Get(-611979364), StringLookup.Get(-611979413), 49);
            listStore.HandleUpdateKeyboard();
            bool isModifierKeysDisabled = updateSettings.GetModifierKeysDisabled();
            global::Zaltaria.NLogger.NLogger.Info($"{StringLookup.Get(-611979506)}{isModifierKeysDisabled}", StringLookup.Get(-611979413), 53);
            try
            {
                // The flag is inverted: disabled true sends false, and disabled false sends
                // true.
                await stm32Manager.SetModifierKeysAsync(!isModifierKeysDisabled);
            }
            catch (global::System.Exception ex)
            {
                // A failed send is logged and not rethrown, so the discarded task does not end
                // with this call's exception.
                global::Zaltaria.NLogger.NLogger.Error(StringLookup.Get(-611979539), ex, StringLookup.Get(-611979413), 62);
            }
        }
    }
}
