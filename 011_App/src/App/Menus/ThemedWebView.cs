/*
 * Shows a WebView2 page whose text and link colors follow the app theme. Initialization sets the
 * user data folder path, runs the base setup, opens the preview dialog's URL when one is bound,
 * and then injects theme CSS. While the control is loaded, each theme change injects the CSS
 * again.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Views;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Web.WebView2.Core;
using CommonLib.Styles;

namespace App.Menus
{
    public sealed class ThemedWebView : WebView
    {
        /// <summary>
        /// Local data folder path. EnsureCoreWebView2Async below passes it as the WebView2 user
        /// data folder, so it is set before base initialization runs.
        /// </summary>
        string _local = string.Empty;

        public override async Task InitializeWebView2()
        {
            var localDataService = ControlCenterApp.GetHost().Services.GetRequiredService<ILocalDataService>();
            _local = localDataService.GetFolderPath(LocalFolderType.LocalData);
            await base.InitializeWebView2();
            // The preview dialog's page: a voice sample or release notes.
            if (DataContext is VoicePreviewDialogViewModel { SourceUrl: { } sourceUrl } && _webView.CoreWebView2 != null)
            {
                // The Uri constructor throws on a relative or malformed string, and AbsoluteUri
                // gives the escaped absolute form.
                _webView.CoreWebView2.Navigate(new Uri(sourceUrl).AbsoluteUri);
            }
            await ApplyCssForCurrentTheme();
        }

        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            base.OnLoaded(sender, e);
            // The event is static, so it keeps a reference to this control until OnUnloaded
            // removes the handler.
            ApplicationTheme.ThemeChangeEvent += OnThemeChanged;
        }

        protected override void OnUnloaded(object sender, RoutedEventArgs e)
        {
            base.OnUnloaded(sender, e);
            ApplicationTheme.ThemeChangeEvent -= OnThemeChanged;
        }

        protected override async Task EnsureCoreWebView2Async()
        {
            var options = new CoreWebView2EnvironmentOptions(
                additionalBrowserArguments: "--enable-features=msEdgeMixedContentBlocking,msExperimentalScrolling");
            // A null browser folder selects the installed WebView2 runtime.
            var env = await CoreWebView2Environment.CreateAsync(null, _local, options);
            await _webView.EnsureCoreWebView2Async(env);
        }

        private async Task ApplyCssForCurrentTheme()
        {
            var r = Application.Current.Resources;
            // Falls back to white, or black for the foreground, when the resource is not a
            // SolidColorBrush.
            var highlightColor = ApplicationTheme.GetCSSColor((r["HighlightColorKey"] as System.Windows.Media.SolidColorBrush)?.Color ?? System.Windows.Media.Colors.White);
            var foregroundColor = ApplicationTheme.GetCSSColor((r["ForegroundKey"] as System.Windows.Media.SolidColorBrush)?.Color ?? System.Windows.Media.Colors.Black);

            string css = $@"pre {{ font-size: medium; color: {highlightColor}; }} a {{ color: {foregroundColor}; }}";
            await LoadJavascriptToPage(css);
        }

        private async void OnThemeChanged()
        {
            await ApplyCssForCurrentTheme();
        }
    }
}
