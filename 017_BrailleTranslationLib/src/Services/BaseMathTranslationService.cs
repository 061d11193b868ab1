/*
 * Back-translates a braille math expression to LaTeX through a translator that TranslatorManager
 * picks by a preferred math code. The derived class must set _translatorManager and _prefMathCode
 * before it calls InitializeMathBackTranslator.
 */
using BrailleTranslationLib.Exceptions;
using BrailleTranslationLib.Services.Interfaces;
using Zaltaria.NLogger;
namespace BrailleTranslationLib.Services;

public class BaseMathTranslationService :IBaseMathTranslationService{
	protected TranslatorManager       _translatorManager;
	protected IMathBackTranslator _brl2latex;
	protected string            _prefMathCode;

	/// <summary>
	/// Returns an empty string when no back translator was found.
	/// </summary>
	public string BackTranslateToLatex(string brailleExpression) {
		if (_brl2latex == null) {
			return string.Empty;
		}

		string result;
		string tagStart = @"\";
		string tagEnd   = "}{";
		result = _brl2latex.Back(brailleExpression, 0);
		result = result.Trim();
		if (result.StartsWith(tagStart)) {
			// Keeps the text from index 2 up to the first "}{". Given "\ab}{c", "}{" is at 3, so
			// the result is "b". A missing "}{" gives length -1-2 = -3, which throws.
			int start  = result.IndexOf(tagStart) + 2;
			int length = result.IndexOf(tagEnd) - start;
			if (length < 0) {
				throw new InvalidLatexSyntaxException("Invalid latex syntax");
			}
			return result.Substring(start, length);
		}

		return result;
	}

	protected void InitializeMathBackTranslator(){
		if (string.IsNullOrEmpty(_prefMathCode)) {
			NLogger.Error("BaseMathTranslationService:InitializeMathBackTranslator() _prefMathCode is null - no math translator was initialized");
			return;
		}

		foreach (string transName in _translatorManager.MathTranslatorNames) {
			// Takes the first name that contains the code, ignoring case.
			if (transName.IndexOf(_prefMathCode, StringComparison.OrdinalIgnoreCase) >= 0) {
				_brl2latex = _translatorManager.GetMathBrailleTranslator(transName);
				break;
			}
		}
		// If nothing matches, _brl2latex stays null and BackTranslateToLatex returns empty
		// strings.
		if (_brl2latex == null) {
			NLogger.Error($"BaseMathTranslationService:InitializeMathBackTranslator() could not initialize math back translator for '{_prefMathCode}'");
		}
	}
}
