namespace BrailleTranslationLib.Enums
{
    /// <summary>
    /// The engine a translator runs on: the Duxbury engine, or the French maths back-translation
    /// written in C#.
    /// </summary>
    public enum TranslatorType
    {
        Duxbury,
        FrenchMaths
    }
}
