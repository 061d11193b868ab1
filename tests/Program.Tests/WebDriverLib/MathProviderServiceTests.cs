using System.Diagnostics;
using System.Reflection;
using WebDriverLib.Services;

namespace Program.Tests.WebDriverLib;

// The real service, its pages and Chromium (at the pinned Chrome's paths under ~/.cache/selenium; .ci/run puts it there).
public sealed class MathProviderServiceFixture : IDisposable
{
    public MathProviderService Service { get; } = new MathProviderService();

    public MathProviderServiceFixture() => MathProviderServiceTests.WaitUntilStarted(Service);

    public void Dispose() => Service.CloseAndDisposeChromeDriver();
}

public class MathProviderServiceTests(MathProviderServiceFixture fixture) : IClassFixture<MathProviderServiceFixture>
{
    private readonly MathProviderService _service = fixture.Service;

    // The constructor starts Chrome in the background and the jobs wait for it.
    internal static void WaitUntilStarted(MathProviderService service) =>
        Assert.True(Eventually(() => service.GetMathMLFromLatex("x") != ""),
            "the service did not start Chrome from ~/.cache/selenium/{chrome,chromedriver}/win64/142.0.7391.0");

    private static bool Eventually(Func<bool> condition)
    {
        var watch = Stopwatch.StartNew();
        while (!condition())
        {
            if (watch.Elapsed > TimeSpan.FromSeconds(60)) return false;
            Thread.Sleep(200);
        }
        return true;
    }

    [Fact]
    public void LatexBecomesMathML()
    {
        var mathML = _service.GetMathMLFromLatex("x^2+1");

        Assert.Contains("<msup>", mathML);
        Assert.Contains("<mo>+</mo>", mathML);
    }

    [Fact]
    public void SpeechFromLatexNamesTheFraction()
    {
        Assert.Equal("StartFraction a Over b EndFraction", _service.GetSpeechFromLatex(@"\frac{a}{b}"));
    }

    [Fact]
    public void SpeechForPrefixedMathML()
    {
        const string mathML = "<mml:math xmlns:mml=\"http://www.w3.org/1998/Math/MathML\" display=\"block\">" +
                              "<mml:msqrt><mml:mi>x</mml:mi></mml:msqrt></mml:math>";

        Assert.Equal("StartRoot x EndRoot", _service.GetSpeechForMathML(mathML));
    }

    [Fact]
    public void EmptyOrBrokenInputGivesEmptyTextAndThePageStaysUsable()
    {
        Assert.Equal("", _service.GetSpeechFromLatex(""));
        Assert.Equal("", _service.GetSpeechForMathML("<math><mi>x</mi>"));

        Assert.Contains("<msup>", _service.GetMathMLFromLatex("y^3"));
    }

    [Fact]
    public void StartsWithNoNetworkFromTheFilesInPlaceAndClosesItsDriver()
    {
        var before = DriverProcessIds();
        var service = new MathProviderService();
        int[] started;
        try
        {
            Assert.Equal("StartFraction a Over b EndFraction", service.GetSpeechFromLatex(@"\frac{a}{b}"));
            started = DriverProcessIds().Except(before).ToArray();
            Assert.Single(started);
        }
        finally
        {
            service.CloseAndDisposeChromeDriver();
        }

        Assert.True(Eventually(() => !DriverProcessIds().Contains(started[0])));

        // Closed while it still starts: the driver it was starting is closed too.
        var closed = new MathProviderService();
        closed.CloseAndDisposeChromeDriver();
        ((Task)typeof(MathProviderService).GetField("_started", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(closed)!).Wait();
        Assert.True(Eventually(() => !DriverProcessIds().Except(before).Any()));
    }

    [Fact]
    public void ALostDriverIsStartedAgainAndTheAnswerStillComes()
    {
        var before = DriverProcessIds();
        var service = new MathProviderService();
        try
        {
            WaitUntilStarted(service);
            using var driver = Process.GetProcessById(DriverProcessIds().Except(before).Single());
            driver.Kill(true);
            driver.WaitForExit();

            Assert.Equal("StartFraction a Over b EndFraction", service.GetSpeechFromLatex(@"\frac{a}{b}"));
        }
        finally
        {
            service.CloseAndDisposeChromeDriver();
        }
    }

    private static int[] DriverProcessIds() =>
        Process.GetProcesses().Where(p => p.ProcessName == "chromedriver.exe").Select(p => p.Id).ToArray();
}
