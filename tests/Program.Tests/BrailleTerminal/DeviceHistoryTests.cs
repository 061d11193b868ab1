using BrailleTerminal.Properties;

namespace Program.Tests.BrailleTerminal;

public class DeviceHistoryTests
{
    private static byte[] Host(int number) => [0x0A, 0x0B, 0x0C, 0x0D, 0x0E, (byte)number];

    [Fact]
    public void TheHistoryKeepsItsRecordsInItsFileMostRecentFirst()
    {
        string folder = Path.Combine(Path.GetTempPath(), $"terminal-{Guid.NewGuid():N}");
        var store = new BLEDevicePersistence(new ConfigurationFolder(folder));
        store.Add([new MacAddress(Host(1), "Laptop"), new MacAddress(Host(2), "Phone"), new MacAddress(Host(3), "Tablet")]);
        store.Add(new MacAddress(Host(2), "Phone 2"));
        store.SetConnected(Host(3));
        store.MarkAsRecent(Host(3));
        store.Remove(Host(1));

        // Another store over the same folder reads the file.
        List<MacAddress> records = new BLEDevicePersistence(new ConfigurationFolder(folder)).GetAll();
        Directory.Delete(folder, true);

        Assert.Equal(["Tablet", "Phone 2"], records.Select(record => record.Name));
        Assert.Equal([0, 1], records.Select(record => record.Index));
        Assert.Equal("0A:0B:0C:0D:0E:03", records[0].MacAddressString);
        Assert.NotEqual(default, records[0].GetLastConnection());
        Assert.Equal(default, records[1].GetLastConnection());
    }

    [Fact]
    public void TheSettingsAnswerUnderTheirHiddenNames()
    {
        Settings settings = Settings.GetDefault();

        Assert.True(settings.IsUpdate);
        Assert.Equal("utf-8", settings.PreferredEncoding);
    }
}
