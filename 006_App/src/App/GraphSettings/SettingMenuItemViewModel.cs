/*
 * Edits one graph option through a menu item whose title shows the option's name followed by its
 * current value. The constructor builds a descriptor from the option and reads the value from the
 * provider. Triggering the item prompts for new text, converts it to the descriptor's value type
 * and, once the provider accepts it, refreshes the title.
 */
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;
using System;


namespace App.GraphSettings {
    /// <summary>
    /// Generic editor for all property types
    /// </summary>
    public class SettingMenuItemViewModel : AbstractBaseMenuItemViewModel {
        protected readonly IMapInteractionManager SettingsProvider;
        protected readonly IFileManagerDialogService DialogService;
        /// <summary>
        /// Descriptor built from the option; supplies the name and value type used for prompting,
        /// conversion and writing.
        /// </summary>
        protected ValueDescriptor Setting;
        /// <summary>
        /// Backing text for PropertiesSetting, also offered as the default in the prompt.
        /// </summary>
        protected string CurrentValue;

        public SettingMenuItemViewModel(IMapInteractionManager configService, IFileManagerDialogService fileManagerDialogService, GraphOption configElement) {
            this.SettingsProvider = configService;
            this.DialogService = fileManagerDialogService;
            this.Setting = SettingDescriptorFactory.CreateDescriptor(configElement);

            LoadSetting(configElement);
        }

        public string PropertiesSetting {
            get {
                return CurrentValue;
            }
            set {
                CurrentValue = value;
                // A value of 42 on an option named Width gives the title "Width 42".
                Title = new ReadableString(Setting.GetName(), $"{Setting.GetName()} {value}");
                OnPropertyChanged("Title");
            }
        }

        protected virtual void LoadSetting(GraphOption element) {
            PropertiesSetting = SettingsProvider.GetOption(element).ToString() ?? string.Empty;
        }

        public override void TriggerItem() {
            object? txt = SettingsProvider.PromptForValue(Setting.GetName(), CurrentValue);

            // A null prompt result means nothing was entered, so the value stays unchanged.
            if (txt == null) {
                return;
            }

            try {
                // With an int value type, the text "42" becomes the integer 42.
                object convertedValue = Convert.ChangeType(txt, Setting.GetValueType());
                string? convertedValueStr = convertedValue.ToString();

                // The title changes only after the provider accepts the value.
                if (convertedValue != null && !string.IsNullOrEmpty(convertedValueStr) && TrySetValue(Setting, convertedValue)) {
                    PropertiesSetting = convertedValueStr;
                }
            } catch (FormatException ex) {
                // On a conversion failure the error is logged, a message is shown and the value
                // stays unchanged.
                NLogger.Error("Write TextBox:", ex, "PropertyTreeMenuItem:TriggerElementMenuItem", 69);
                ((IDialogService)DialogService).ShowGenericMessageBox(MessageResources.GetText49());
            }
        }

        public virtual bool TrySetValue(ValueDescriptor selectedSetting, object value) {
            return SettingsProvider.TrySetValue(Setting, value, true);
        }
    }
}
