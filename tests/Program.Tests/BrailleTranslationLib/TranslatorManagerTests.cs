using BrailleTranslationLib;
using BrailleTranslationLib.Models.Translators;

namespace Program.Tests.BrailleTranslationLib;

public class TranslatorManagerTests
{
    [Fact]
    public void ListsTheShippedTranslatorsAndHandsOneOutByName()
    {
        var manager = new TranslatorManager(true);

        Assert.Equal(new[] { "English US Duxbury grade 2" }, manager.TranslatorNames);
        Assert.Equal(new[] { "UEB maths Duxbury", "Nemeth maths Duxbury", "French maths" }, manager.MathTranslatorNames);
        Assert.Equal(2, manager.GetBrailleTranslator("English US Duxbury grade 2").GetSupportedGrade());
        Assert.IsType<DuxburyMathBrailleTranslator>(manager.GetMathBrailleTranslator("UEB maths Duxbury"));
        Assert.IsType<FrenchMathBrailleTranslator>(manager.GetMathBrailleTranslator("French maths"));
        Assert.Null(manager.GetBrailleTranslator("UEB maths Duxbury"));
        Assert.Null(manager.GetMathBrailleTranslator("English US Duxbury grade 2"));
    }

    [Fact]
    public void EveryTranslatorItBuildsRefusesBehindTheLicenceCheck()
    {
        var manager = new TranslatorManager(true);

        var text = manager.GetBrailleTranslator("English US Duxbury grade 2");
        Assert.Equal(string.Empty, text.Forward("abc", 0).Translated);
        Assert.Equal(string.Empty, text.ForwardWithFullPositions("abc", 0).Translated);
        Assert.Equal(string.Empty, text.Back("⠁⠃⠉", 0).Translated);
        foreach (var name in manager.MathTranslatorNames)
            Assert.Equal(string.Empty, manager.GetMathBrailleTranslator(name).Back("⠁⠃", 0));
    }
}
