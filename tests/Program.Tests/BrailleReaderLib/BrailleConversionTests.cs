using BrailleReaderLib.Helpers;
using BrailleReaderLib.Utils;

namespace Program.Tests.BrailleReaderLib;

public class BrailleConversionTests
{
    [Fact]
    public void AsciiBrailleBecomesUnicodeCellsAndBack()
    {
        Assert.Equal("⠁⠂⠃ ⠁⠪\t⠀\n", BrailleUtils.AsciiBrailleToUnicodeBraille("A1b a{\té\n"));
        Assert.Equal("A1B [", BrailleUtils.UnicodeBrailleToAsciiBraille("⠁⠂⠃ ⠪"));
        Assert.Equal("a1b {`", BrailleUtils.UnicodeBrailleToLowerAsciiBraille("⠁⠂⠃ ⠪⠈"));
        Assert.Throws<IndexOutOfRangeException>(() => BrailleUtils.UnicodeBrailleToAsciiBraille("⡀"));
        // The 101st line break of a page becomes a form feed.
        string paged = BrailleUtils.AsciiBrailleToUnicodeBraille(new string('\n', 101));
        Assert.Equal('\f', paged[100]);
        Assert.Equal(100, paged.Count(c => c == '\n'));
    }

    [Fact]
    public void GermanAnsiBrailleIsCaseSensitive()
    {
        Assert.Equal("⠁⠂⠀", BrailleUtils.GermanANSIBrailleToUnicodeBraille("a,A"));
        Assert.Equal("a,x", BrailleUtils.UnicodeBrailleToGermanANSIBraille("⠁⠂⠭"));
    }

    [Fact]
    public void BrailleChecksTellCellsFromOtherText()
    {
        Assert.True(BrailleUtils.IsBrailleWord("⠁⠃"));
        Assert.False(BrailleUtils.IsBrailleWord("⠁ ⠃"));
        Assert.True(BrailleUtils.IsBrailleMaterial("⠁ ⠃\n"));
        Assert.True(BrailleUtils.ContainsBraille("x⠁"));
        Assert.True(BrailleUtils.ContainsBrailleOn8Dots("⠁⡀"));
        Assert.False(BrailleUtils.ContainsBrailleOn8Dots("⠿"));
        Assert.True(BrailleUtils.IsBrfDocument("/books/A.BRF"));
        Assert.False(BrailleUtils.IsBrfDocument("/books/a.txt"));
    }

    [Fact]
    public void ValidatorAllowsKanaLatinFullWidthDigitsAndPunctuationAndRemovesTheRest()
    {
        var validator = new BrailleAndWhitespaceValidator();
        Assert.False(validator.ContainsUnsupportedCharacters("あいう アイ ｶﾞ Abc ０９ [x], (y)? 『】"));
        Assert.True(validator.ContainsUnsupportedCharacters("abc漢"));
        Assert.True(validator.ContainsUnsupportedCharacters("1"));
        Assert.Equal("ab c", validator.RemoveUnsupportedCharacters("a漢字b 1c€"));
    }
}
