/*
 * Hosts a web page in WebView2 and connects it to whatever KEYMAPEditViewModel is currently the
 * DataContext. On load the view model gets a command that pushes script into the page. WebView2
 * initialization then enables web messages, watches console output through the DevTools Runtime
 * domain and navigates to the view model's SourceUrl; each completed navigation calls Initialize
 * on the view model. Posted web messages are parsed as ImageAnalysisResult and routed by Kind to
 * view-model methods. Unload clears the command and detaches the console handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using CommonLib.Views;

using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Core.DevToolsProtocolExtension;

using Newtonsoft.Json;
using Zaltaria.NLogger;
using CommonLib.Helpers;
using Newtonsoft.Json.Linq;
using CommonLib.Utils;

namespace App.GraphSettings
{
    /// <summary>
    /// The view model is never cached; every use re-reads DataContext, so it is whichever object is
    /// bound at that moment.
    /// </summary>
    public sealed class DevToolsWebView : WebView
    {
        /// <summary>
        /// DevTools 프로토콜에 액세스
        /// </summary>
        private DevToolsProtocolHelper? _devToolsProtocol;
        public DevToolsWebView()
        {
            // This subscription lasts from construction until OnUnloaded removes it.
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// DataContext로 바인딩 된 KEYMAPEditViewModel 참조 객체
        /// </summary>
        private KEYMAPEditViewModel? _viewModel => DataContext as KEYMAPEditViewModel;

        #region Override Methods
        /// <summary>
        /// DevToolsWebView가 Loaded 되면 실행. View 로드 시 초기화 작업.
        /// </summary>
        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            base.OnLoaded(sender, e);

            if (_viewModel == null)
            {
                return;
            }

            // If no KEYMAPEditViewModel is bound at load time, the command is never assigned.
            _viewModel.ExecuteScriptCommand = new DelegateCommand(ExecutePageScript);
        }

        /// <summary>
        /// DevToolsWebView가 Unloaded 되면 실행. Clean-up.
        /// </summary>
        protected override void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // The handler is removed before base cleanup runs.
            this.DataContextChanged -= this.OnDataContextChanged;
            base.OnUnloaded(sender, e);

            // Clearing the command leaves the view model without a delegate that points back into
            // this control.
            if (_viewModel != null)
            {
                _viewModel.ExecuteScriptCommand = null;
            }

            // Unhooks the console listener and drops the DevTools helper, so console output is no
            // longer logged.
            DetachDevToolsOperationForPage();
        }

        /// <summary>
        /// DataContext가 바뀔 때 실행.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_viewModel == null)
            {
                return;
            }
        }

        /// <summary>
        /// Base initialization must finish first, because every later line reads
        /// _webView.CoreWebView2.
        /// </summary>
        public async override Task InitializeWebView2()
        {
            await base.InitializeWebView2();
            // Needed so that messages posted by the page reach OnWebMessageReceived.
            _webView.CoreWebView2.Settings.IsWebMessageEnabled = true;

            // right click 금지
            _webView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;

            // DevTools Protocol 설정
            _devToolsProtocol = DevToolsExtension.GetDevToolsProtocolHelper(_webView.CoreWebView2);

            // The DevTools Runtime domain reports consoleAPICalled events only once it is enabled,
            // so this must complete before the handler can receive anything.
            await _devToolsProtocol.Runtime.EnableAsync();
            // 로그 메시지 감지를 위한 이벤트 핸들러 등록
            _devToolsProtocol.Runtime.ConsoleAPICalled += this.OnConsoleAPICalled;

            // focusable, IsEnabled false를 설정하여 webview2 focus된 로그 출력 방지
            this._webView.Focusable = false;
            this._webView.IsEnabled = false;

            // The graph page the view model names; OnNavigationCompleted then initializes the view model.
            if (_viewModel?.SourceUrl != null)
            {
                // The Uri constructor rejects relative or malformed strings, so SourceUrl must be
                // an absolute address.
                _webView.CoreWebView2.Navigate(new Uri(_viewModel.SourceUrl).AbsoluteUri);
            }
        }

        /// <summary>
        /// Null browser folder and null user data folder select the defaults; the only custom
        /// setting is the extra browser argument string.
        /// </summary>
        protected override async Task EnsureCoreWebView2Async()
        {
            var environmentOptions = new CoreWebView2EnvironmentOptions("--disable-resize-lock");
            var env = await CoreWebView2Environment.CreateAsync(null, null, environmentOptions);
            await _webView.EnsureCoreWebView2Async(env);
        }

        /// <summary>
        /// log 이벤트 감지
        /// </summary>
        private void OnConsoleAPICalled(object? sender, Microsoft.Web.WebView2.Core.DevToolsProtocolExtension.Runtime.ConsoleAPICalledEventArgs e)
        {
            // Only the first console argument is read, so a console call with several arguments is
            // logged by its first one alone.
            string data = ((dynamic)e.Args[0].Value).Convert();
            NLogger.Debug("CS Debug> [" + data, nameof(DevToolsWebView), 102);
            // string.Contains is ordinal and case-sensitive: "EXAM done" sets the pending flag,
            // "exam done" does not.
            if (data.Contains("EXAM")) _viewModel?.SetUpdatePending(true);
        }
        #endregion Override Methods

        /// <summary>
        /// Only the sendToTouchScreen branch awaits anything; every other branch completes
        /// synchronously.
        /// </summary>
        protected override async void OnWebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            // A page that posts a plain string arrives here as a JSON string literal, which cannot
            // be read as an object, so it ends in the invalid-envelope branch.
            string msg = e.WebMessageAsJson;
            if (!TryDeserializeVisionMessage(msg, out ImageAnalysisResult? command))
            {
                NLogger.Error("Invalid WebMessage envelope received: " + msg, null, nameof(DevToolsWebView), 115);
                return;
            }

            // command is non-null here because TryDeserializeVisionMessage returned true.
            switch (command?.Kind)
            {
                case "getDoc":
                    try
                    {
                        // Both calls share one try, so an exception in ApplyExpressionData skips
                        // ApplyExpressionResults.
                        _viewModel?.ApplyExpressionData(command.Info);
                        _viewModel?.ApplyExpressionResults(command.Analysis);
                    }
                    catch (Exception ex)
                    {
                        NLogger.Error("getDoc handling failed", ex, nameof(DevToolsWebView), 130);
                    }
                    break;

                case "pageDocumentCapturedForVision":
                    try
                    {
                        _viewModel?.ApplyExpressionStrings(command.Expressions);
                    }
                    catch (Exception ex)
                    {
                        NLogger.Error("getDoc handling failed", ex, nameof(DevToolsWebView), 143);
                    }
                    break;

                // These recognized kinds are ignored silently, while unknown kinds fall to default
                // and are logged.
                case "selectModePlaybackCompleted":
                    break;

                case "graphInspectorHeightChanged":
                    _viewModel?.ReportError(command.Lines);
                    break;

                case "initDone":
                    break;

                case "visionSummaryCaptured":
                    _viewModel?.ShowWarningDialog();
                    break;

                case "tabCmd":
                    break;

                case "sendToTouchScreen":
                    // Info carries the clip region as JSON; without it or a view model nothing is
                    // evaluated.
                    if (_viewModel == null || command.Info == null)
                    {
                        break;
                    }
                    // A failed evaluation yields an empty string, which is still copied and still
                    // followed by the notification.
                    string updatedValue = await ExecuteJavaScriptAndReturnStringAsync(command.Info);
                    _viewModel?.CopyExpressionsToClipboard(updatedValue);
                    UIAutomationHelper.RaiseNotification(MessageResources.GetText18(), this, "ExpressionsCopied");
                    break;

                default:
                    NLogger.Debug(msg, nameof(DevToolsWebView), 182);
                    break;
            }
        }

        /// <summary>
        /// Reads script as a ClipRegion JSON object, wraps it in ExportOptions, sends that JSON as
        /// the parameters of a Runtime.evaluate DevTools call and returns the response's "result"
        /// property as text.
        /// </summary>
        private async Task<string> ExecuteJavaScriptAndReturnStringAsync(string script)
        {
            string result;
            string js = string.Empty;
            try
            {
                ClipRegion clip = JsonConvert.DeserializeObject<ClipRegion>(script);
                ExportOptions d = new ExportOptions
                {
                    Format = "Runtime.evaluate",
                    Clip = clip
                };

                js = JsonConvert.SerializeObject(d);
                // The call takes a method name plus a JSON parameter string and completes with the
                // JSON response text.
                var evalResult = await _webView.CoreWebView2.CallDevToolsProtocolMethodAsync(
                        "Runtime.evaluate",
                        js);

                var r = JObject.Parse(evalResult)["result"];
                // ToString on a JToken gives its JSON text: a response of
                // {"result":{"type":"string","value":"x"}} returns the whole inner object as JSON,
                // not just "x".
                result = r == null ? "" : r.ToString();
            }
            catch (Exception e)
            {
                // js is still empty if ClipRegion deserialization failed, so the log line then
                // shows no parameters.
                NLogger.Error("Response from WebView is not string: " + js, e, nameof(DevToolsWebView), 207);
                result = "";
            }

            return result;
        }

        private static bool TryDeserializeVisionMessage(string message, out ImageAnalysisResult? command)
        {
            try
            {
                command = JsonConvert.DeserializeObject<ImageAnalysisResult>(message);
                // The JSON literal null deserializes to null and is rejected the same way as
                // malformed JSON.
                return command != null;
            }
            catch
            {
                command = null;
                return false;
            }
        }

        protected override void OnNavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            // Runs after every completed navigation, whether or not it succeeded.
            _viewModel?.Initialize();
        }

        private void DetachDevToolsOperationForPage()
        {
            if (_devToolsProtocol == null)
            {
                return;
            }

            try
            {
                _devToolsProtocol.Runtime.ConsoleAPICalled -= this.OnConsoleAPICalled;
            }
            catch (Exception ex)
            {
                NLogger.Error("DevTools cleanup failed", ex, nameof(DevToolsWebView), 241);
            }
            finally
            {
                // Nulling the helper in finally makes a second call return at the null check, even
                // if unsubscribing threw.
                _devToolsProtocol = null;
            }

        }

        private async void ExecutePageScript(object? o)
        {
            // Any command parameter that is not a string is ignored.
            if (o is string js)
            {
                await this.LoadJavascriptToPage(js);
            }
        }
    }
}
