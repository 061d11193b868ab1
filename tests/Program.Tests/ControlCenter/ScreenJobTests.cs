using Microsoft.Graph.Models;

namespace Program.Tests.ControlCenter;

/// <summary>
/// The logic the control center's screens rest on: the keyboard layout files, the add-in keys, the
/// crash report's event pattern and its mail.
/// </summary>
public class ScreenJobTests
{
    [Fact]
    public void AKeyboardLayoutNeedsBothItsFileAndItsKeymap()
    {
        // The manager reads the folders under the program's own folder.
        string layouts = Path.Combine(AppContext.BaseDirectory, GlobalValue.FIRMWARE_FOLDER, GlobalValue.DND_FOLDER);
        string keymaps = Path.Combine(AppContext.BaseDirectory, GlobalValue.FIRMWARE_FOLDER, GlobalValue.DND_DEFAULT_KEYMAP_FOLDER);
        Directory.CreateDirectory(layouts);
        Directory.CreateDirectory(keymaps);
        string layout = Path.Combine(layouts, "kb_1A2B_fr.bin");
        string keymap = Path.Combine(keymaps, "km_1A2B_fr.bin");
        File.WriteAllText(layout, "layout");
        File.WriteAllText(keymap, "keymap");
        File.WriteAllText(Path.Combine(layouts, "readme.txt"), "");
        File.WriteAllText(Path.Combine(keymaps, "readme.txt"), "");
        try
        {
            var manager = new KeyboardLayoutManager(null, null, null);

            Assert.Equal(Tuple.Create(layout, keymap), manager.GetFirmwareAndKeymapPaths(0x1A2B));
            Assert.Null(manager.GetFirmwareAndKeymapPaths(0x0409));
            File.Delete(keymap);
            Assert.Null(manager.GetFirmwareAndKeymapPaths(0x1A2B));

            // A missing folder is logged by the async void send, not thrown.
            Directory.Delete(layouts, true);
            var posted = new PostedErrors();
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(posted);
            manager.SendKeyboardLayoutToDevice(0x1A2B);
            SynchronizationContext.SetSynchronizationContext(previous);
            Assert.Empty(posted.Errors);
        }
        finally
        {
            Directory.Delete(Path.Combine(AppContext.BaseDirectory, GlobalValue.FIRMWARE_FOLDER), true);
        }
    }

    [Fact]
    public void AnAddInsKeyComesFromItsChannelAndAssetName() =>
        Assert.Equal([@"Software\Microsoft\Office\-611987749\Addins\-611987756", @"Software\Microsoft\Office\-611987595\Addins\-611987615",
            @"Software\Microsoft\Office\-611987648\Addins\-611987650"],
            new AddInRegistrationBase[] { new WordAddInRegistration(), new ExcelUpdateTarget(), new OutlookUpdateDescriptor() }.Select(addIn => addIn.GetPath()));

    [Fact]
    public void TheCrashPatternPicksTheSuitesExecutables()
    {
        var pattern = CrashMonitor.GetErrorPattern();

        Assert.Equal("KeyBRF.exe", pattern.Match("Faulting application name: KeyBRF.exe, version: 1.0.0.0").Value);
        Assert.Equal("controlcenter.EXE", pattern.Match(@"Faulting module path: C:\Program Files\controlcenter.EXE").Value);
        Assert.False(pattern.Match("Faulting application name: notepad.exe").Success);
    }

    [Fact]
    public async Task TheReportMailIsNotSentWithoutCredentials()
    {
        var sender = new GraphMailSender();

        Assert.False(await sender.SendMailAsync("report", new ItemBody { Content = "report" },
            [new Recipient { EmailAddress = new EmailAddress { Address = "support@example.invalid" } }], []));
    }
}
