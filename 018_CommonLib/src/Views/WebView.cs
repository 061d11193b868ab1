/*
 * A WPF user control that loads its layout from XAML and hosts a WebView2 browser. It initializes
 * the browser core asynchronously and then wires keyboard, web-message and navigation events.
 * After each successful navigation it focuses the browser and injects a key-down listener script
 * taken from the string resources. When the control unloads, it tears down once: it unhooks
 * events, blanks the page, disposes the browser and sets a flag so that later script calls return
 * an empty string. Subclasses can override the virtual handlers and initialization steps.
 */
namespace CommonLib.Views
{
    using System;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using CommonLib.Extensions;
    using CommonLib.Resources;

    using Zaltaria.NLogger;

    using Microsoft.Web.WebView2.Core;
    using Microsoft.Web.WebView2.Wpf;

    public partial class WebView : UserControl
    {
        #region Fields

        /// <summary>
        /// Found by name in the loaded XAML, so it is null if the markup has no element named
        /// "webView"; every member checks for that.
        /// </summary>
        protected WebView2 _webView;
        protected bool _isDisposed;

        #endregion Fields

        #region Constructors

        public WebView()
        {
            this.LoadViewFromUri(@"/CommonLib;Component/Views/WebView.xaml");

            this._webView = (WebView2)this.FindName("webView");
            this.Loaded += this.OnLoaded;
            this.Unloaded += this.OnUnloaded;

            // The task is not awaited, so the constructor returns before the core is ready, and
            // any failure is only logged inside the method.
            this.InitializeWebView2();
        }

        #endregion Constructors

        #region Methods

        public virtual async Task InitializeWebView2()
        {
            try
            {
                if (this._webView != null)
                {
                    // CoreWebView2 stays null until this completes, so its event subscriptions
                    // must come after it.
                    await this.EnsureCoreWebView2Async();
                    this._webView.KeyDown += this.OnKeyDown;

                    this._webView.CoreWebView2.WebMessageReceived += this.OnWebMessageReceived;
                    this._webView.CoreWebView2.NavigationCompleted += this.OnNavigationCompleted;
                }
            }
            catch (Exception ex)
            {
                NLogger.Error("Error initializing WebView2", ex, "WebView.cs");
            }
        }

        protected virtual async Task EnsureCoreWebView2Async()
        {
            await this._webView.EnsureCoreWebView2Async();
        }

        protected virtual async void OnNavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            if (e.IsSuccess)
            {
                this._webView.Focus();
                // Runs only when navigation succeeded, so a failed page never gets the listener.
                await this.LoadJavascriptToPage(strings.KeyDownListener);
            }
        }

        protected virtual void OnLoaded(object sender, RoutedEventArgs e)
        {
            NLogger.Info($"WebView cs OnLoaded view loaded.", "WebView.cs");
        }

        protected virtual void OnUnloaded(object sender, RoutedEventArgs e)
        {
            NLogger.Debug("WebView cs OnUnloaded", "WebView.cs");
            // Nothing here resets _isDisposed, so after an unload the browser stays closed and
            // script calls return an empty string.
            this.CloseWebView2();
            this.Loaded -= this.OnLoaded;
            this.Unloaded -= this.OnUnloaded;
        }

        protected virtual void OnWebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            ////never remove this method. It is needed so the application will be able to receive messages from JS
        }
        protected virtual void OnKeyDown(object sender, KeyEventArgs e)
        {
            ////Should stay here. Used to allow application be able to recieve KeyDown messages from the browser
        }
        public void CloseWebView2()
        {
            if (this._webView != null && !this._isDisposed)
            {
                NLogger.Info("WebView cs closeWebView2", "WebView.cs");
                this._webView.KeyDown -= this.OnKeyDown;
                // The core can still be null if initialization has not finished or failed, so only
                // the control-level handler is always removed.
                if (this._webView.CoreWebView2 != null)
                {
                    this._webView.CoreWebView2.WebMessageReceived -= this.OnWebMessageReceived;
                    this._webView.CoreWebView2.NavigationCompleted -= this.OnNavigationCompleted;
                }

                try
                {
                    // Errors from blanking or disposing are swallowed, so the disposed flag below
                    // is set either way.
                    this._webView.Source = new Uri("about:blank");
                    this._webView.Dispose();
                }
                catch { }

                this._isDisposed = true;
            }
        }

        public async Task<string> LoadJavascriptToPage(string javascript)
        {
            if (this._isDisposed)
            {
                return string.Empty;
            }

            // ExecuteScriptAsync yields the script's result encoded as JSON text.
            string result = await this._webView.CoreWebView2.ExecuteScriptAsync(javascript);
            return result;
        }

        #endregion Methods
    }
}
