using BrailleTranslationLib.Enums;
using BrailleTranslationLib.Models;
using BrailleTranslationLib.Models.Translators;

namespace Program.Tests.BrailleTranslationLib;

/// <summary>
/// Runs on the engine stand-in (stubs/Duxbury). The translator is built with the test's own
/// licence function, which passes: the licence service's stand-in always refuses.
/// </summary>
public class DuxburyBrailleTranslatorTests
{
    private static DuxburyBrailleTranslator Grade2() =>
        new(new TranslatorConfig("English US Duxbury grade 2", "en-US", TranslatorType.Duxbury, false, false, false, 2,
            null, "en-us-g2-forward.tbl", "", "en-us-g2-back.tbl", ""), () => false);

    [Fact]
    public void ForwardAndBackKeepTheCursor()
    {
        var translator = Grade2();

        var forward = translator.Forward("Hello {x}", 4);
        Assert.Equal("⠓⠑⠇⠇⠕⠀⠪⠭⠻", forward.Translated);
        Assert.Equal(4, forward.OutputPos);

        var back = translator.Back(forward.Translated, 6);
        Assert.Equal("hello {x}", back.Translated);
        Assert.Equal(6, back.OutputPos);
        translator.Destroy();
    }

    [Fact]
    public void ForwardWithFullPositionsMapsEachCharacterToItsCell()
    {
        var translator = Grade2();

        var result = translator.ForwardWithFullPositions("ab cd", 2);
        Assert.Equal("⠁⠃⠀⠉⠙", result.Translated);
        Assert.Equal(new ushort[] { 0, 1, 2, 3, 4 }, result.PosMap);
        Assert.Equal(2, result.OutputPos);

        // A cursor at the end goes to the last cell; braille input skips the engine.
        Assert.Equal(4, translator.ForwardWithFullPositions("ab cd", 5).OutputPos);
        Assert.Equal("⠁⠀⠃", translator.ForwardWithFullPositions("⠁ ⠃", 0).Translated);
        translator.Destroy();
    }
}
