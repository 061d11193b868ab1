using System.Text.Json;
using CommonLib.DI;
using CommonLib.Extensions;
using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Models.PipeMessages;
using CommonLib.Models.PipeMessages.Nvda;
using CommonLib.Services.Processes.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace Program.Tests.CommonLib;

public class HelperTests
{
    [Fact]
    public void ReadableStringDisplaysTheFirstPartAndSpeaksTheSecond()
    {
        var split = new ReadableString("Ctrl+O║Control O");
        Assert.Equal("Ctrl+O", split.DisplayString);
        Assert.Equal("Control O", split.TtsString);

        var plain = new ReadableString("Open");
        Assert.Equal("Open", plain.DisplayString);
        Assert.Equal("Open", plain.TtsString);
    }

    public record Sample(string Name, int Count);

    [Fact]
    public void SafeDeserializeReadsGoodJsonAndGivesDefaultForBadJson()
    {
        Assert.Equal(new Sample("a", 2), JsonHelper.SafeDeserialize<Sample>("{\"Name\":\"a\",\"Count\":2}"));
        Assert.Null(JsonHelper.SafeDeserialize<Sample>("{not json"));
        Assert.Equal(0, JsonHelper.SafeDeserialize<int>("\"text\""));
    }

    [Fact]
    public async Task DebounceRunsOnlyTheLastOfQuickCalls()
    {
        CancellationTokenSource? cts = null;
        var ran = new List<int>();
        var done = new TaskCompletionSource();
        for (int i = 1; i <= 3; i++)
        {
            int call = i;
            TimingHelper.Debounce(() => { lock (ran) ran.Add(call); done.TrySetResult(); }, ref cts, 300);
        }

        // The cancelled calls never run their action: the first action to run is the one that stays.
        await done.Task.WaitAsync(TimeSpan.FromSeconds(30));
        Assert.Equal([3], ran);
    }

    [Fact]
    public void BrailleValidatorKeepsBrailleWhitespaceAndPunctuationOnly()
    {
        var validator = new BrailleAndWhitespaceValidator();
        Assert.False(validator.ContainsUnsupportedCharacters("⠁⠃ ⠉\t⠿,.+"));
        Assert.True(validator.ContainsUnsupportedCharacters("⠁x"));
        Assert.Equal("⠁ ⠃", validator.RemoveUnsupportedCharacters("⠁1 ⠃z"));
        Assert.True(validator.ContainsUnsupportedCharacters("⠁a"));
        Assert.Equal("⠁ ⠃'", validator.RemoveUnsupportedCharacters("⠁cond ⠃u'"));
    }

    [Fact]
    public void ProcessServiceRunsAProcessAndReportsItsExitCode()
    {
        var processes = new ServiceCollection().RegisterCommonLibServices(isPackaged: false)
            .BuildServiceProvider().GetRequiredService<IProcessService>();
        int? exited = null;
        var process = processes.CreateProcess("sh", ["-c", "\"exit 3\""], false);
        process.Exited += (_, e) => exited = e.ExitCode;

        Assert.Equal(3, process.StartAndWaitForExit());
        Assert.Equal(3, exited);
    }

    [Fact]
    public void NvdaUpdateMessageTravelsInTheEnvelopeAndNamesItsLogFile()
    {
        var message = new NvdaUpdateMessage { NvdaUpdatePath = "nvda.exe", UpdateLogPath = "logs" };
        IncomingUpdateMessage envelope = message.ToIncomingMessage();
        Assert.Equal("nvda", envelope.Type);
        Assert.True(envelope.IsValid());
        Assert.False(new IncomingUpdateMessage().IsValid());

        var back = JsonSerializer.Deserialize<NvdaUpdateMessage>(envelope.SerializedMessage)!;
        Assert.Equal("nvda.exe", back.NvdaUpdatePath);
        Assert.Equal("logs", Path.GetDirectoryName(back.GetLogPath()));
        Assert.Equal(Path.GetFileName(back.GetLogPath()), Path.GetFileName(new NvdaUpdateMessage().GetLogPath()));
    }
}
