namespace BrailleTranslationLib.Enums
{
    /// <summary>
    /// Text grades 1 and 2, and Maths, which the maths translators report as grade 9.
    /// </summary>
    public enum BrailleGrade
    {
        Grade1 = 1,
        Grade2 = 2,
        Maths = 9
    }
}
