using BrailleTranslationLib.Enums;
using BrailleTranslationLib.Exceptions;
using BrailleTranslationLib.Models;
using BrailleTranslationLib.Models.Translators;
using BrailleTranslationLib.Services;
using BrailleTranslationLib.Services.Interfaces;
using BrailleTranslationLib.TranslationEngines.FrenchMaths;

namespace Program.Tests.BrailleTranslationLib;

/// <summary>
/// Translators built with the test's own licence function, which passes.
/// </summary>
public class MathTranslationTests
{
    private sealed class MathService : BaseMathTranslationService
    {
        public MathService(IMathBackTranslator translator) => _brl2latex = translator;
    }

    [Fact]
    public void BackTranslateToLatexOnItsBranches()
    {
        Assert.Equal(string.Empty, new MathService(null).BackTranslateToLatex("⠁"));

        var service = new MathService(new DuxburyMathBrailleTranslator(
            new MathTranslatorConfig("UEB maths Duxbury", TranslatorType.Duxbury, null, "ueb-math-back.tbl", ""), () => false));
        Assert.Equal("ab", service.BackTranslateToLatex("⠁⠃"));
        Assert.Equal("f((x))", service.BackTranslateToLatex("⠋⠷⠷⠭⠾⠾"));
        // "\frac}{x" is cut from its third character up to "}{".
        Assert.Equal("rac", service.BackTranslateToLatex("⠳⠋⠗⠁⠉⠻⠪⠭"));
        Assert.Throws<InvalidLatexSyntaxException>(() => service.BackTranslateToLatex("⠳⠋⠗⠁⠉"));
        // The engine's "\big41r" comes back as the character 0x41.
        Assert.Equal("A", service.BackTranslateToLatex("⠳⠃⠊⠛⠲⠂⠗"));
    }

    [Fact]
    public void FrenchMathsRunsThroughWithItsStringsLeftHidden()
    {
        Assert.Equal("abé", new TranscribeToLaTeX().ConvertUnicode("⠁⠃x⠿"));

        // The hidden strings give back their ids, so only the letters are known; neither stage's
        // failure message (ids 1572441749 and 1572438392) comes back.
        var latex = new FrenchMathBrailleTranslator(() => false).Back("⠁⠃", 0);
        Assert.Contains("ab", latex);
        Assert.NotEqual(Constants.GetString(1572441749), latex);
        Assert.NotEqual(Constants.GetString(1572438392), latex);
    }
}
