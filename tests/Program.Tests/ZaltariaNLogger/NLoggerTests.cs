using NLog;
using Zaltaria.NLogger;

namespace Program.Tests.ZaltariaNLogger;

// The logger's configuration is process-wide and every part logs through it: this test runs alone.
[Collection(nameof(NLoggerTests))]
public class NLoggerTests
{
    [Fact]
    public void DefaultConfigurationWritesInfoAndAboveToTheFileItsSettingsName()
    {
        NLogger.APP_NAME = "NLoggerTest" + Guid.NewGuid().ToString("N");
        NLogger.IS_APP = false;
        LogManager.Configuration = null; // the settings are read when the next message builds the default
        string logFile = Path.Combine(AppContext.BaseDirectory, NLogger.APP_NAME + " Logs");

        NLogger.Trace("trace message");
        NLogger.Debug("debug message");
        NLogger.Info("info message");
        NLogger.Warn("warn message");
        NLogger.Error("error message", new InvalidOperationException("boom"));
        NLogger.Fatal("fatal message");
        LogManager.Flush();

        string log = File.ReadAllText(logFile);
        Assert.DoesNotContain("trace message", log);
        Assert.DoesNotContain("debug message", log);
        Assert.Contains("| Info", log);
        Assert.Contains("info message", log);
        Assert.Contains("warn message", log);
        Assert.Contains("error message", log);
        Assert.Contains("boom", log);
        Assert.Contains("fatal message", log);
        Assert.Contains("NLoggerTests.cs", log);
    }
}

[CollectionDefinition(nameof(NLoggerTests), DisableParallelization = true)]
public class NLoggerTestsCollection;
