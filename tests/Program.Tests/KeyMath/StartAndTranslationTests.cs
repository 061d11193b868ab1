using KeyMath.Properties;

namespace Program.Tests.KeyMath;

// The settings test writes the test host's user settings file, as the other parts' settings tests do: they share one
// collection.
[Collection(nameof(UpdateLib.UpdateFeed))]
public class StartAndTranslationTests
{
    /// <summary>
    /// The service AddAppServices registers for both translation interfaces (AddAppServices itself
    /// names WPF view models, so it can't be compiled on Linux).
    /// </summary>
    [Fact]
    public void TheTranslationServiceRunsToTheRefusingLicence()
    {
        IMathBrailleTranslator translator = new MathTranslationService();
        // Before SetMathCode, the code read from the resources names no maths translator.
        Assert.Equal(string.Empty, translator.BackTranslateToLatex("⠁⠃"));

        translator.SetMathCode("UEB maths");
        // The licence stand-in refuses, so the maths back translator gives nothing back.
        Assert.Equal(string.Empty, translator.BackTranslateToLatex("⠁⠃"));
        // Any other code than the two the converter names picks its default table, whose keys are
        // hidden ids: no character of the input is found.
        Assert.Equal(string.Empty, translator.Translate("x"));
    }

    [Fact]
    public void SettingsReadAndWrittenUnderTheirIdsKeepTheirValues()
    {
        var settings = new Settings();
        Assert.True(settings.IsUpdate);
        Assert.Equal("x", settings.XAxisLabel);
        Assert.Equal("{\"left\":-5,\"right\":5,\"bottom\":-5,\"top\":5}", settings.GraphBoundaries);
        try
        {
            settings.XAxisLabel = "t";
            settings.PolarMode = true;
            settings.Save();

            var reread = new Settings();
            Assert.Equal("t", reread.XAxisLabel);
            Assert.True(reread.PolarMode);
        }
        finally
        {
            settings.Reset();
        }
    }
}
