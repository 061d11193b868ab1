/*
 * Keeps a menu item's title and speech in step with a math expression. The constructor and each
 * later UpdateExpression call read the expression's braille text, back-translate it to LaTeX, ask
 * the math provider for speech, translate the MathML or SVG content, and rebuild Title from the
 * key, the braille and that translation. Each rebuild raises the static TitleChanged event with
 * the old and new display strings, so subscribers hear about every instance. Translation failures
 * are logged and shown in a message box, not thrown.
 */
using BrailleTranslationLib;
using BrailleTranslationLib.Exceptions;
using CommonLib.Models;
using CommonLib.ViewModels;
using FileManagerLib.Services.Interface;
using System;
using System.Linq;
using System.Text;
using WebDriverLib;
using WebDriverLib.Services.Interfaces;

namespace App.GraphSettings
{
    public sealed class MathEquationMenuItemViewModel : AbstractBaseMenuItemViewModel
    {
        private readonly IMathBrailleTranslator? _brailleTranslationService;
        private readonly IFileManagerDialogService? _dialogService;
        private readonly IMathProviderService? _mathProviderService;
        private MathExpressionModel _keyMathExpression; //Full MathExpression representation

        private string _brailleConversion = string.Empty;
        private ReadableString _previousTitle;
        private string _color = ResourceStrings.GetString(-1188429234);

        public static event Action<string, string>? TitleChanged;

        /// <summary>
        /// UpdateExpression runs last because it dereferences the injected services and
        /// KeyMathExpression, which must be assigned first.
        /// </summary>
        public MathEquationMenuItemViewModel(IMathBrailleTranslator brailleTranslationService, IMathProviderService mathProviderService, IFileManagerDialogService dialogService, MathExpressionModel mathExpression)
        {
            _brailleTranslationService = brailleTranslationService;
            _dialogService = dialogService;
            _mathProviderService = mathProviderService;

            _brailleConversion = mathExpression.BrailleText();
            _previousTitle = new ReadableString(string.Empty);
            KeyMathExpression = mathExpression;
            UpdateExpression();
        }

        public MathExpressionModel KeyMathExpression
        {
            get => _keyMathExpression;
            set => _keyMathExpression = value;
        }

        public string Color
        {
            get => _color;
            set
            {
                _color = value;
                OnPropertyChanged(ResourceStrings.GetString(-1188429230));
            }
        }

        public string BrailleExpression
        {
            get => _brailleConversion;
            set
            {
                _brailleConversion = value;
                // UpdateExpression writes the backing field directly, so that path raises no
                // change notification for this property.
                OnPropertyChanged(nameof(BrailleExpression));
            }
        }

        public void UpdateExpression()
        {
            string key = KeyMathExpression.KeyConversion().ToString();
            _brailleConversion = KeyMathExpression.BrailleText();
            try
            {
                // If this throws, LatexExpression keeps its earlier value, and the speech step
                // below still runs on it.
                KeyMathExpression.LatexExpression = _brailleTranslationService!.BackTranslateToLatex(_brailleConversion);
            }
            catch(InvalidLatexSyntaxException ex)
            {
                Zaltaria.NLogger.NLogger.Error("Unable to back translate", ex);
                _dialogService!.ShowGenericMessageBox(MessageResources.GetText34());
            }

            try
            {
                KeyMathExpression.Speech = _mathProviderService!.GetSpeechFromLatex(KeyMathExpression.LatexExpression);
            }
            catch (Exception ex)
            {
                Zaltaria.NLogger.NLogger.Error("Unable to get speech from latex", ex);
                _dialogService!.ShowGenericMessageBox(MessageResources.GetText12() + Environment.NewLine + KeyMathExpression.LatexExpression);
            }

            string speechString = string.Empty;
            // MathML wins over SVG; with neither present, speechString stays empty and the title
            // ends with the braille text.
            if (!string.IsNullOrEmpty(KeyMathExpression.MathML))
            {
                speechString = _brailleTranslationService!.Translate(KeyMathExpression.MathML);
            }
            else if (KeyMathExpression.MathJaxSVG is not null && KeyMathExpression.MathJaxSVG.Count > 0)
            {
                speechString = _brailleTranslationService!.Translate(KeyMathExpression.MathJaxSVG);
            }

            _previousTitle = Title;
            // No separator is put between braille and translation: key "k", braille "b",
            // translation "t" gives "k : bt".
            Title = new ReadableString(key + " : " + _brailleConversion + speechString);
            // A null previous title is reported as an empty string.
            TitleChanged?.Invoke(_previousTitle?.DisplayString ?? string.Empty, Title.DisplayString);
        }

        //Overriden stuff

        public override void TriggerItem() { }

        public string GetTitleSuffix()
        {
            string title = Title.DisplayString;
            string key = KeyMathExpression.KeyConversion().ToString();
            if (title.StartsWith(key))
            {
                // Skips the key and one more character: title "k : bt" with key "k" returns ":
                // bt".
                title = title.Substring(key.Length + 1);
            }
            return title;
        }
    }
}
