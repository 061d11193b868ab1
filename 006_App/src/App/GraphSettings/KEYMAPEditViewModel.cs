using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Web;
using CommonLib;
using CommonLib.Services.Interfaces;
using CommonLib.Styles;
using CommonLib.Utils;
using CommonLib.ViewModels;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;
using Microsoft.Web.WebView2.Wpf;
using Newtonsoft.Json.Linq;
using CommonLib.Models;
using System.Windows;


namespace App.GraphSettings
{
    public sealed class KEYMAPEditViewModel : NavigationAwareViewModel
    {
        private readonly IMapInteractionManager _graphSettings;
        private ObservableCollection<AbstractBaseMenuItemViewModel>? _expressionList;
        private DelegateCommand? _executeScriptCommand;
        protected readonly IFileManagerDialogService dialogService;
        private bool _isHtmlLoaded;
        private bool _isDirty;
        private string? _sourceUrl;


        public KEYMAPEditViewModel(INavigationService navigationService, IFileManagerDialogService fileManagerDialogService, IMapInteractionManager editorWebViewOrchestrator, ObservableCollection<AbstractBaseMenuItemViewModel> expressions) :    base(navigationService)
        {
            _graphSettings = editorWebViewOrchestrator;
            dialogService = fileManagerDialogService;
            var htmlFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, KeyMathConstants.WebFolder, KeyMathConstants.WebIndexFile);
            SourceUrl = htmlFilePath;
            ExpressionList = expressions;
            _isDirty = false;
            ApplicationTheme.ThemeChangeEvent += OnThemeChanged;
        }
        public ObservableCollection<AbstractBaseMenuItemViewModel>? ExpressionList
        {
            get => _expressionList;
            set => _expressionList = value;
        }

        public DelegateCommand? ExecuteScriptCommand
        {
            get => _executeScriptCommand;
            set => _executeScriptCommand = value;
        }
        public void SetUpdatePending(bool pending)
        {
            _isDirty = pending;
        }
        public string? SourceUrl
        {
            get => _sourceUrl;
            set
            {
                _sourceUrl = value;
                OnPropertyChanged(nameof(SourceUrl));
            }
        }
        public void RefreshExpressions()
        {
            // Each item rebuilds its expression before the whole list is pushed to the page, so
            // the page receives current settings.
            foreach (var exp in ExpressionList.OfType<MathEquationMenuItemViewModel>())
            {
                exp.UpdateExpression();
            }
            ExecuteExpressionScript();
        }

        public void ExecuteExpressionScript()
        {

            var jsonData = ExpressionList
                .OfType<MathEquationMenuItemViewModel>()
                    .Select(x => { var exp = x.KeyMathExpression; return new ExpressionData { Id = exp.GetName(), Config = exp.Settings }; });

            // The dirty flag is cleared as soon as the current list is pushed, whether or not a
            // command is bound.
            _isDirty = false;

            var json = JsonConvert.SerializeObject(jsonData);

            // The JSON is escaped so it can sit inside a single-quoted JavaScript string literal.
            // The page receives it as text, not as an object literal.
            ExecuteScriptCommand?.Execute($"updateExpressions('{HttpUtility.JavaScriptStringEncode(json)}')");
        }



        public void ShowExpression(MathExpressionModel exp)
        {
            ExecuteScriptCommand?.Execute($"refreshHtml('{HttpUtility.JavaScriptStringEncode(exp.GetName())}')");
        }

        public void RemoveExpression(MathExpressionModel exp)
        {
            ExecuteScriptCommand?.Execute($"recalculateExpression('{HttpUtility.JavaScriptStringEncode(exp.GetName())}')");
        }

        /// <summary>
        /// Display the message that no valid rule file is found.
        /// </summary>
        public void ShowWarningDialog()
        {
            ((IDialogService)dialogService).ShowGenericMessageBox(MessageResources.GetText55());
            NLogger.Warn("No Valid keymap file");
        }

        /// <summary>
        /// Reports an error passed from the web interface
        /// </summary>
        /// <param name="errorMessage">The error message passed from the web interface</param>
        public void ReportError(string errorMessage)
        {
            NLogger.Warn($"Error in the keymath web interface: {errorMessage}");
            ((IDialogService)dialogService).ShowGenericMessageBox(MessageResources.GetText31());
        }

        /// <summary>
        /// Parses "key:...:expression" strings and sets the specified key's KeyMathExpression.
        /// </summary>
        /// <param name="keyAndExpression">A json list of strings in the format "key:...:expression"</param>
        public void ApplyExpressionStrings(string keyAndExpression)
        {
            // Empty or null input leaves every expression unchanged.
            if (string.IsNullOrEmpty(keyAndExpression))
            {
                return;
            }

            var items = JsonConvert.DeserializeObject<List<string>>(keyAndExpression);

            if (items == null || items.Count == 0)
            {
                return;
            }

            foreach (var item in items)
            {
                    // Each item must hold a colon. The path is the text before the first colon.
                    // The expression starts after the second colon and ends at the first
                    // semicolon, or at the end of the item if it has none. For example,
                    // "a:b:x+1;rest" gives path "a" and expression "x+1".
                    var keyEnd = item.IndexOf(':');
                    var path = item.Substring(0, keyEnd);
                    var expressionStart = item.IndexOf(':', keyEnd + 1) + 1;
                    var expressionEnd = item.IndexOf(";");
                    // The semicolon is searched from the start of the whole item, so a semicolon
                    // before the expression start gives a negative length and Substring throws.
                    var config = expressionEnd != -1
                        ? item.Substring(expressionStart, expressionEnd - expressionStart)
                        : item.Substring(expressionStart);

                    var expression = FindExpressionItemFromPath(path);
                    if (expression != null)
                    {
                        expression.KeyMathExpression.Expression = config;
                    }
            }
        }


        /// <summary>
        ///     A method that applies the expression data sent from the js
        /// </summary>
        /// <param name="configsAsJsonString"> A json list of expression data.</param>
        public void ApplyExpressionData(string configsAsJsonString)
        {
            if (string.IsNullOrEmpty(configsAsJsonString)) 
                return;

            var items = JsonConvert.DeserializeObject<List<ExpressionData>>(configsAsJsonString);

            if (items == null || items.Count == 0)
                return;

            foreach (var item in items)
            {
                var expression = FindExpressionItemFromPath(item.Id);

                if (expression == null) 
                    continue;

                var options = expression.KeyMathExpression.GetConfiguration();
                // Hidden is nullable, so it must be present in every item. If it is missing,
                // isVisible becomes null and .Value throws.
                var isVisible = !item.Hidden;
                options.SetFull(isVisible.Value);

                if (!string.IsNullOrEmpty(item.Color))
                {
                    // The page reports light-theme colours. In dark theme they are inverted before
                    // they are stored, so the stored Color always matches the theme currently
                    // applied.
                    expression.Color = GetConvertedColor(item.Color);
                }
            }
        }

        /// <summary>
        /// Processes the hover text to be set from the js
        /// </summary>
        /// <param name="hoverTextsJson">A json list of a dictionary (that looks like ["key":{"isError":error,"errorMessage":message, "evaluation":{"type":type, "value":value}}])</param>
        public void ApplyExpressionResults(string hoverTextsJson)
        {
            if (string.IsNullOrEmpty(hoverTextsJson))
            {
                return;
            }

            var configs = JsonConvert.DeserializeObject<Dictionary<string, EvaluationStatus>>(hoverTextsJson);

            if (configs == null || configs.Count == 0)
            {
                return;
            }

            foreach (var kvp in configs)
            {
                var expression = FindExpressionItemFromPath(kvp.Key);

                if (expression == null)
                    continue;

                var config = kvp.Value;
                
                if (config.EvaluationDisplayed.HasValue)
                {
                    NLogger.Debug($"Setting hide prefix to:{config.EvaluationDisplayed}");
                    expression.KeyMathExpression.GetConfiguration().SetDisplay(config.EvaluationDisplayed.Value);
                }

                // A missing IsError counts as no error, so the nested flag and error text are
                // reset.
                if (config.IsError == true)
                {
                    NLogger.Error($"Error in hover config: {config.ErrorMessage}", null);
                    expression.KeyMathExpression.GetConfiguration().SetNested(true);
                    expression.KeyMathExpression.SetError(config.ErrorMessage);
                }
                else
                {
                    expression.KeyMathExpression.GetConfiguration().SetNested(false);
                    expression.KeyMathExpression.SetError(string.Empty);
                }

                if (config.Evaluation != null)
                {
                    expression.KeyMathExpression.GetConfiguration().SetInline(true);
                    if (config.Evaluation?.Type == "Integer")
                    {
                        NLogger.Debug($"Setting hover text to:{config.Evaluation.Value}");
                        // Integer hover text is stored as a key with the "hoverText_" prefix. For
                        // example, value 3 becomes "hoverText_3".
                        expression.KeyMathExpression.HoverText = $"hoverText_{config.Evaluation?.Value}";
                    } else if (config.Evaluation?.Type == "Array" && config.Evaluation.Value != null)
                    {
                        NLogger.Debug("Setting hover text as array type");
                        // Array hover text that does not arrive as a JArray becomes an empty list,
                        // not null.
                        var hoverTextValue = (config.Evaluation.Value as JArray)?.ToObject<List<object>>() ?? new List<object>();
                        expression.KeyMathExpression.HoverTextAsArray = hoverTextValue;
                    }
                }
                else
                {
                    NLogger.Debug($"Hover text is not set");
                    expression.KeyMathExpression.GetConfiguration().SetInline(false);
                    expression.KeyMathExpression.HoverText = string.Empty;
                }
                expression?.UpdateExpression();
            }
        }

        /// <summary>
        ///     A method to update the editor's html theme
        /// </summary>
        private bool UpdateApplicationTheme()
        {
            var isDarkTheme = ApplicationTheme.AppliedTheme == ApplicationTheme.Theme.Dark;
            var theme = isDarkTheme ? KeyMathConstants.DarkTheme : KeyMathConstants.LightTheme;

            // EditorSetTheme must end with the opening of a quoted argument, because only the
            // closing "');" is appended here.
            ExecuteScriptCommand?.Execute($"{KeyMathConstants.EditorSetTheme}{theme}');");

            return isDarkTheme;
        }

        /// <summary>
        ///     A method to swap all the colors of the expressions
        /// </summary>
        private void SwapColorOfExpressions()
        {
            foreach (var exp in ExpressionList.OfType<MathEquationMenuItemViewModel>())
            {
                exp.Color = ApplicationTheme.GetInvertedHexColor(exp.Color);
            }
        }

        /// <summary>
        ///     A method to get the inverted color
        /// </summary>
        /// <param name="color">The original color to invert</param>
        /// <returns>The converted color</returns>
        private static string GetConvertedColor(string color)
        {
            return ApplicationTheme.AppliedTheme == ApplicationTheme.Theme.Dark ? ApplicationTheme.GetInvertedHexColor(color) : color;
        }

        /// <summary>
        ///     A method to refresh a webview
        /// </summary>
        public void Initialize()
        {
            // The expressions go first, then the theme, then the style registration. The loaded
            // flag is set last, so theme events only act on a page that already has its content.
            ExecuteExpressionScript();
            UpdateApplicationTheme();
            ApplyGraphSettings();
            _isHtmlLoaded = true;
        }

        public void ApplyGraphSettings()
        {
            _graphSettings.ApplyAllSettings(this);
        }

        /// <summary>
        /// Finds an MathEquationMenuItemViewModel by the name of its expression.
        /// </summary>
        /// <param name="targetName">The name of the expression to find.</param>
        /// <returns>The matching MathEquationMenuItemViewModel, or null if not found.</returns>
        private MathEquationMenuItemViewModel? FindExpressionItemFromPath(string targetName)
        {
            // If several expressions share a name, the first one in the list is the one updated.
            return ExpressionList.OfType<MathEquationMenuItemViewModel>()
                .FirstOrDefault(model => model.KeyMathExpression.GetName() == targetName);
        }

        /// <summary>
        ///     A method to copy the expressions to the clipboard as html
        /// </summary>
        /// <param name="title">The title</param>
        public void CopyExpressionsToClipboard(string title)
        {
            var keymapExpressions = string.Join(Environment.NewLine +
            Environment.NewLine,  ExpressionList.OfType<MathEquationMenuItemViewModel>().Select(x => x.GetTitleSuffix()));

            var sampleMsg = $"### {title}\n```jsonc\n{keymapExpressions}\n```";
            const string messageFormat =
                @"Version:0.13
SenderId:SENDER_ID
Type:Post.New
Length:{0:D10}
Offset:{1:D10}
Total:{2:D10}
Length:{3:D10}
";
            const string header = "Forum";
            const string footer = "";

            var encoding = new UTF8Encoding(false);

            // Offset in number of BYTES ! Careful for unicode chars
            var htmlFormatStartBytes = encoding.GetBytes(sampleMsg).Length;
            // This is the byte length of the header with every field formatted as 0, and it is
            // used as the offset where the body starts. Each field is padded to ten digits, so the
            // real offsets fill the same bytes.
            var htmlStartOffset = encoding.GetBytes(string.Format(messageFormat, 0, 0, 0, 0)).Length;
            var rawHtmlContentStartoffset = encoding.GetBytes(header + Environment.NewLine).Length + htmlStartOffset;
            // For example, a 40-byte message with a header measured at H bytes gives content start
            // H + 5 + the newline (the "Forum" line) and content end 40 bytes on. The total equals
            // the end because the footer is empty.
            var rawHtmlEndOffset = rawHtmlContentStartoffset + htmlFormatStartBytes;
            var totalLength = encoding.GetBytes(footer).Length + rawHtmlEndOffset;

            // The real offsets are filled into the same format, so the clipboard reader can find
            // the body by byte position.
            var sb = new StringBuilder(string.Format(messageFormat, htmlStartOffset, totalLength, rawHtmlContentStartoffset, rawHtmlEndOffset));


            Clipboard.SetText(sb.AppendLine(header).AppendLine(sampleMsg).AppendLine(footer).ToString(), TextDataFormat.Html);
        }

        /// <summary>
        /// A method to react to the theme change event
        /// </summary>
        private void OnThemeChanged()
        {
            // Before Initialize has run there is no script target and nothing to swap, so theme
            // changes are ignored until then.
            if (_isHtmlLoaded)
            {
                UpdateApplicationTheme();
                // Stored colours follow the applied theme, so each theme change inverts every one
                // of them. This only stays consistent if every change switches between light and
                // dark.
                SwapColorOfExpressions();
            }
        }
    }
}
