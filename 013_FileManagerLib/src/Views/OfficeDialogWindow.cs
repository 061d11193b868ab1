/*
 * Opens a dialog window whose theme comes from a value stored in the current user's registry, with
 * Light as the default.
 */
using CommonLib.Styles;
using CommonLib.Utils;
using CommonLib.Views;
using System.Windows;

namespace FileManagerLib.Views
{
    public partial class OfficeDialogWindow : DialogWindow
    {
        public OfficeDialogWindow() : base()
        {
            InitializeComponent();

            string? themeId = RegistryKeyUtil.GetCurrentUserRegistryValue(CommonConst.RegistoryPath, AppConst.ThemeKey);

            ApplicationTheme.Theme theme = ApplicationTheme.Theme.Light;
            // A missing, empty or non-numeric value keeps Light, and only the HighContrastWhite
            // number selects Dark.
            if (!string.IsNullOrEmpty(themeId) && int.TryParse(themeId, out int themeIdValue))
            {
                if (themeIdValue == (int)ApplicationTheme.Theme.HighContrastWhite)
                {
                    theme = ApplicationTheme.Theme.Dark;
                }
            }
            ApplicationTheme.SetWindowTheme(this, theme);
        }
    }
}
