namespace BrailleTranslationLib
{
    public static class TranslationLibConstants
    {
        public const string ModuleName = "BrailleTranslationLib";
    }
}
