/*
 * Converts a braille string by passing it through three successive calls on one TranscribeToLaTeX
 * instance, each result feeding the next.
 */
namespace BrailleTranslationLib.TranslationEngines.FrenchMaths;

public class FrenchMathsBraille2TeX
{

	private readonly TranscribeToLaTeX m_TranscribeToLaTeX;
	private string m_ProcessedText;

	public FrenchMathsBraille2TeX()
	{
		m_TranscribeToLaTeX = new TranscribeToLaTeX();
		m_ProcessedText = string.Empty;
	}

	public string BackTranslate(string unicodeBraille)
	{
		string unicode = this.m_TranscribeToLaTeX.ConvertUnicode(unicodeBraille);
		unicode = m_TranscribeToLaTeX.VerifierLigneCasParticulier(unicode);
		// The final result is also kept in m_ProcessedText, which each call overwrites.
		this.m_ProcessedText = this.m_TranscribeToLaTeX.RemplacerTousLesCaracteresSpeciaux(unicode);

		return this.m_ProcessedText;
	}
}
