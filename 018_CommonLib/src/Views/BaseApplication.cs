using CommonLib.Helpers;
using CommonLib.Utils;
using CommonLib.Styles;
using Zaltaria.NLogger;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Threading;
using System.Xml.Linq;
using System.Xml.XPath;
using Microsoft.Win32;
using System.IO;

namespace CommonLib.Views;

/// <summary>
/// Provides a base WPF <see cref="Application"/> class that adds global exception handling and application theme synchronization behavior.
/// </summary>
/// <remarks>
/// <para>
/// This class is intended to be used as a common base for desktop applications (WPF) that want consistent diagnostics
/// and lifecycle handling across projects.
/// </para>
/// <para>
/// Calling <see cref="AttachHandlers"/> attaches to:
/// <list type="bullet">
///   <item>
///     <description><see cref="Microsoft.Win32.SystemEvents.UserPreferenceChanged"/> to refresh the application theme when general user preferences change.</description>
///   </item>
///   <item>
///     <description><see cref="Application.DispatcherUnhandledException"/> to capture and log unhandled UI exceptions.</description>
///   </item>
/// </list>
/// </para>
/// </remarks>
public class BaseApplication : Application
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="BaseApplication"/> class.
    /// </summary>
    public BaseApplication()
    {
    }

    #endregion

    #region Methods

    /// <summary>
    /// Writes the provided <see cref="SettingsBase"/> key/value pairs to an INI file on disk.
    /// </summary>
    /// <param name="settings">
    /// The settings object containing a collection of <see cref="SettingsProperty"/> entries
    /// (typically an <see cref="ApplicationSettingsBase"/> instance, e.g. <c>Properties.Settings.Default</c>)
    /// whose name/value pairs will be exported.
    /// </param>
    /// <param name="filePath">The destination INI file path where the settings will be persisted.</param>
    /// <remarks>
    /// <para>
    /// Each setting is read from <paramref name="settings"/> using its property name and written as
    /// a separate INI entry via <see cref="IniParser.Write(string,string,string)"/>.
    /// </para>
    /// <para>
    /// Values are converted with <see cref="object.ToString"/> before being stored in the INI file.
    /// If a value is null, an empty string is written.
    /// </para>
    /// </remarks>
    public static void WritePropertiesSettingsBackup(SettingsBase settings, string filePath)
    {
        try
        {
            // Invalid arguments are logged and the method returns before the INI file is opened.
            if (settings is null)
            {
                NLogger.Error("Settings parameter cannot be null.");
                return;
            }

            if (string.IsNullOrEmpty(filePath))
            {
                NLogger.Error("File path parameter cannot be null or empty.");
                return;
            }

            IniParser iniParser = new IniParser(filePath);

            // Each key is written as soon as it is read, so an exception partway through leaves
            // the earlier keys already written; the catch below only logs it.
            foreach (SettingsProperty property in settings.Properties)
            {
                if (property is null || string.IsNullOrEmpty(property.Name))
                {
                    NLogger.Error("Invalid property found in settings.");
                    continue;
                }

                string key = property.Name;
                object? value = settings[key];

                string valueToWrite;
                // A StringCollection becomes one comma-joined line, e.g. items "a" and "b,c" become
                // "a,b\,c": a backslash escapes each comma or backslash inside an item, and
                // ApplyPropertiesSettingsBackup splits on the unescaped commas only.
                if (value is StringCollection stringCollection)
                {
                    valueToWrite = string.Join(",", stringCollection.Cast<string>().Select(item => item?.Replace("\\", "\\\\").Replace(",", "\\,")));
                }
                else
                {
                    // A null value is written as an empty string, which the restore side then
                    // passes to Convert.ChangeType for the property's type.
                    valueToWrite = value?.ToString() ?? string.Empty;
                }

                iniParser.Write(key, valueToWrite);
            }
        }
        catch (Exception ex)
        {
            NLogger.Error("Error writing settings to backup file.", ex);
        }
    }

    /// <summary>
    /// Restores values from an INI backup file into the provided <see cref="SettingsBase"/> instance.
    /// </summary>
    /// <param name="settings">
    /// The settings object containing a collection of <see cref="SettingsProperty"/> entries
    /// (typically an <see cref="ApplicationSettingsBase"/> instance, e.g. <c>Properties.Settings.Default</c>)
    /// which will be updated with values read from <paramref name="filePath"/>.
    /// </param>
    /// <param name="filePath">The path to the INI file containing previously saved settings.</param>
    /// <remarks>
    /// <para>
    /// For each property in <paramref name="settings"/>, the key is looked up in the INI file using
    /// <see cref="IniParser.KeyExists(string,out string)"/>. When found, the raw string value is converted to the
    /// property's type via <see cref="Convert.ChangeType(object,Type)"/> and applied to the settings instance.
    /// </para>
    /// <para>
    /// Special behavior:
    /// <list type="bullet">
    ///   <item>
    ///     <description>
    ///       <see cref="StringCollection"/> properties: the INI value is expected to be a comma-separated
    ///       list, with a backslash before each comma or backslash inside an item, and is split into items.
    ///     </description>
    ///   </item>
    /// </list>
    /// After applying values, this method does not persist changes automatically; callers may need
    /// to invoke <see cref="ApplicationSettingsBase.Save"/> depending on their requirements.
    /// </para>
    /// </remarks>
    public static void ApplyPropertiesSettingsBackup(SettingsBase settings, string filePath)
    {
        // Checked before the try, so a missing file only logs and leaves every setting unchanged.
        if (!File.Exists(filePath))
        {
            NLogger.Error("Settings file does not exist, it does not exist: " + filePath);
            return;
        }

        // The try wraps the whole loop: if one conversion throws, the remaining keys are skipped,
        // while keys already assigned keep their restored values.
        try
        {
            IniParser iniParser = new IniParser(filePath);

            foreach (SettingsProperty property in settings.Properties)
            {
                if (property is null || string.IsNullOrEmpty(property.Name))
                {
                    NLogger.Error("Invalid property found in settings.");
                    continue;
                }

                string key = property.Name;
                // Keys absent from the file leave the property at its current value.
                if (iniParser.KeyExists(key, out string? value))
                {
                    Type propertyType = property.PropertyType;

                    if (propertyType == typeof(StringCollection))
                    {
                        StringCollection stringCollection = new StringCollection();
                        // An existing key with an empty value restores as an empty collection
                        // rather than null.
                        if (!string.IsNullOrEmpty(value))
                        {
                            // Only unescaped commas split, and empty or spaced items are kept as
                            // written, so "a,, b\,c" restores as "a", "" and " b,c".
                            string[] items = Regex.Split(value, @"(?<=(?:^|[^\\])(?:\\\\)*),");
                            foreach (string item in items)
                            {
                                stringCollection.Add(Regex.Replace(item, @"\\(.)", "$1"));
                            }
                        }
                        settings[key] = stringCollection;
                    }
                    else
                    {
                        // An empty string for a numeric or boolean property makes
                        // Convert.ChangeType throw, which ends the loop through the catch below.
                        settings[key] = Convert.ChangeType(value, propertyType);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            NLogger.Error("Error applying settings from backup file.", ex);
        }
    }

    /// <summary>
    /// Loads a previously saved user configuration file into the current user settings section and reloads the settings.
    /// </summary>
    /// <param name="userConfigPath">The path to the user configuration file to load.</param>
    /// <param name="defaultSettings">The settings instance whose section is replaced and reloaded.</param>
    protected static void LoadUserConfig(string userConfigPath, ApplicationSettingsBase defaultSettings)
    {
        if (!File.Exists(userConfigPath))
        {
            NLogger.Error("User config file does not exist: " + userConfigPath);
            return;
        }

        try
        {
            Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            // GroupName serves both as the XPath element name and as the section key; a null or
            // unmatched name throws inside the try and is only logged.
            string? sectionName = defaultSettings.Context["GroupName"]?.ToString();

            XDocument document = XDocument.Load(userConfigPath);
            IEnumerable<XElement> elements = document.XPathSelectElements("//" + sectionName);

            // Single() throws unless the file holds exactly one element with that name, and it
            // runs before Save, so a file with no match or several matches leaves the stored
            // configuration unchanged.
            configuration.GetSectionGroup("userSettings").Sections[sectionName].SectionInformation.SetRawXml(elements.Single().ToString());
            // Save has to come before RefreshSection and Reload; those read the saved file, so
            // reversing the order would reload the old values.
            configuration.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("userSettings");

            // Reload replaces any unsaved in-memory changes on defaultSettings with the values
            // just written.
            defaultSettings.Reload();

            NLogger.Info($"User settings {defaultSettings} were loaded from file.");
        }
        catch (Exception ex)
        {
            NLogger.Error("Error loading user config file.", ex);
        }
    }

    /// <summary>
    /// Finds the most recently written user configuration file below the given directory.
    /// </summary>
    /// <param name="appDataDir">The directory searched recursively.</param>
    /// <returns>The full path of the newest user configuration file, or null when none exists.</returns>
    protected static string? GetUserConfigPath(string appDataDir)
    {
        if (Directory.Exists(appDataDir))
        {
            // Files in every subfolder are candidates; only the newest write time wins.
            string[] files = Directory.GetFiles(appDataDir, "user.config", SearchOption.AllDirectories);

            // OrderByDescending is stable, so on equal write times the file that GetFiles listed
            // first is chosen.
            FileInfo? latestFile = files
                .Select(file => new FileInfo(file))
                .OrderByDescending(fileInfo => fileInfo.LastWriteTime)
                .FirstOrDefault();

            string? latestPath = latestFile?.FullName;
            // With no file found latestPath is null, and File.Exists(null) returns false, so the
            // method returns null.
            if (File.Exists(latestPath))
            {
                return latestPath;
            }
        }

        return null;
    }

    /// <summary>
    /// Attaches application-level event handlers.
    /// </summary>
    /// <remarks>
    /// <para>The following handlers are attached:</para>
    /// <list type="bullet">
    ///   <item>
    ///     <description>
    ///       <see cref="SystemEvents.UserPreferenceChanged"/> → <see cref="OnUserPreferenceChanged"/> (theme refresh on preference change).
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       <see cref="Application.DispatcherUnhandledException"/> → <see cref="OnCurrentDispatcherUnhandledException"/> (fatal UI exception logging/handling).
    ///     </description>
    ///   </item>
    /// </list>
    /// </remarks>
    protected virtual void AttachHandlers()
    {
        // The theme is applied once here because UserPreferenceChanged reports only later changes.
        ApplicationTheme.SetApplicationTheme();
        // SystemEvents is static and keeps this handler for the process lifetime; an override that
        // skips base.AttachHandlers loses both handlers and the initial theme.
        SystemEvents.UserPreferenceChanged += OnUserPreferenceChanged;
        Current.DispatcherUnhandledException += OnCurrentDispatcherUnhandledException;
    }

    /// <summary>
    /// Handles unhandled exceptions thrown on the WPF dispatcher.
    /// </summary>
    /// <param name="sender">The event source (typically the application <see cref="Dispatcher"/>).</param>
    /// <param name="e">The <see cref="DispatcherUnhandledExceptionEventArgs"/> describing the exception.</param>
    /// <remarks>
    /// <para>Behavior:</para>
    /// <list type="number">
    ///   <item>
    ///     <description>Captures the current process main module (<see cref="Process.GetCurrentProcess"/>).</description>
    ///   </item>
    ///   <item>
    ///     <description>Builds a detailed fatal log message including exception message and stack trace.</description>
    ///   </item>
    ///   <item>
    ///     <description>Logs the message at <c>Fatal</c> severity.</description>
    ///   </item>
    ///   <item>
    ///     <description>Calls <see cref="ManageUnhandledException"/> to allow derived classes to perform custom shutdown / cleanup.</description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       If no debugger is attached, writes an entry to the Windows Application Event Log (source: <c>"Application Error"</c>)
    ///       to make the failure visible outside the application.
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>Rethrows the original exception (or a new exception if the exception is null).</description>
    ///   </item>
    /// </list>
    /// </remarks>
    private void OnCurrentDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
    {
        var exception = e.Exception;
        ProcessModule? module = null;

        // module is assigned through the closure; if the lambda does not reach the assignment it
        // stays null, which BuildExceptionMessage accepts.
        ActionHelper.SafeInvoke(() => { module = Process.GetCurrentProcess().MainModule; });

        // The message is built before the rethrow below, so it holds the stack trace as the
        // exception arrived.
        string exMsg = BuildExceptionMessage(module, exception);

        ActionHelper.SafeInvoke(() => { NLogger.Fatal(exMsg); });
        ActionHelper.SafeInvoke(() => { ManageUnhandledException(); });

        // The Application event log entry is written only when no debugger is attached; its source
        // and event ID are fixed here.
        if (!Debugger.IsAttached)
        {
            ActionHelper.SafeInvoke(() =>
            {
                EventLog eventLog = new EventLog("Application") { Source = "Application Error" };
                eventLog.WriteEntry(exMsg, EventLogEntryType.Error, 1026);
            });
        }

        // e.Handled is never set and the exception is thrown again from the handler, so it
        // propagates out of the dispatcher instead of being marked handled.
        throw exception ?? new Exception("Unhandled exception of unknown reason.");
    }

    /// <summary>
    /// Handles <see cref="SystemEvents.UserPreferenceChanged"/> events and refreshes the application theme when needed.
    /// </summary>
    /// <param name="sender">The event source.</param>
    /// <param name="e">The <see cref="UserPreferenceChangedEventArgs"/> describing which user preference changed.</param>
    /// <remarks>
    /// The theme is re-applied only for <see cref="UserPreferenceCategory.General"/> changes.
    /// </remarks>
    private void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
    {
        if (e.Category == UserPreferenceCategory.General)
        {
            ApplicationTheme.SetApplicationTheme();
        }
    }

    /// <summary>
    /// Builds a detailed diagnostic message for a fatal exception including module info and stack trace.
    /// </summary>
    /// <param name="module">The current process main module (may be null if not available).</param>
    /// <param name="exception">The exception to format (may be null).</param>
    /// <returns>A formatted multi-line message suitable for logging and Windows Event Log entries.</returns>
    /// <remarks>
    /// Output includes:
    /// <list type="bullet">
    ///   <item>
    ///     <description>Main module name and file name</description>
    ///   </item>
    ///   <item>
    ///     <description>Exception message and stack trace (when available)</description>
    ///   </item>
    /// </list>
    /// </remarks>
    private static string BuildExceptionMessage(ProcessModule? module, Exception? exception)
    {
        StringBuilder exMsg = new StringBuilder();
        // A null module or exception leaves the text after each label empty, e.g. "Message: " with
        // nothing after it, instead of failing.
        exMsg.AppendLine($"Module name: {module?.ModuleName}");
        exMsg.AppendLine($"Module file name: {module?.FileName}");
        exMsg.AppendLine($"Message: {exception?.Message}");
        // A null stack trace appends only a line break.
        string msg = exMsg.AppendLine(exception?.StackTrace).ToString();
        return msg;
    }

    /// <summary>
    /// Called after the fatal exception has been logged and before the application is allowed to terminate (or be rethrown).
    /// </summary>
    /// <remarks>
    /// <para>
    /// Derived classes can override this method to perform custom cleanup/shutdown behaviors, e.g.:
    /// </para>
    /// <list type="bullet">
    ///   <item>
    ///     <description>Flushing logs / shutting down logging infrastructure.</description>
    ///   </item>
    ///   <item>
    ///     <description>Saving user state or application settings.</description>
    ///   </item>
    ///   <item>
    ///     <description>Closing windows or releasing resources.</description>
    ///   </item>
    ///   <item>
    ///     <description>Triggering an external crash reporter/telemetry submission (if applicable).</description>
    ///   </item>
    /// </list>
    /// </remarks>
    protected virtual void ManageUnhandledException()
    {
    }

    #endregion
}
