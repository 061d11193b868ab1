namespace BrailleTranslationLib.TranslationEngines.FrenchMaths;

/// <summary>
/// Hidden strings of the French maths tables. None is decoded: each id comes back as its own
/// digits, so the code runs on with no text recovered.
/// </summary>
public static class Constants
{
	public static string GetString(int id) => id.ToString();
}
