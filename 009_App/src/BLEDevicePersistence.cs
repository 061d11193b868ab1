using System.Text.Json;
using CommonLib.Services.Interfaces;
using CommonLib.Models;

/// <summary>
/// Helper class for managing the persistence of BLE devices
/// </summary>
public sealed class BLEDevicePersistence : DeviceStore
{
    #region Fields

    /// <summary>Path of the device cache file</summary>
    private readonly string filePath;

    /// <summary>One change of the file at a time</summary>
    private readonly object fileLock = new object();

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="BLEDevicePersistence"/> class.
    /// </summary>
    /// <param name="localData">Access to persistence service</param>
    public BLEDevicePersistence(ILocalDataService localData)
    {
        var basePath = Path.Combine(localData.GetFolderPath(LocalFolderType.ConfigurationFolder), StringLookup.Get(-1893624881));

        // Ensures the cache subfolder exists before any file path inside it is used.
        if (!Directory.Exists(basePath))
        {
            Directory.CreateDirectory(basePath);
        }

        // Only the path is computed here. The cache file itself is not created or read.
        filePath = Path.Combine(basePath, StringLookup.Get(-1893625995));
    }

    #endregion

    #region DeviceStore

    /// <summary>
    /// Adds the records in the given order.
    /// </summary>
    public bool Add(List<MacAddress> addresses)
    {
        return addresses.Select(Add).ToList().All(added => added);
    }

    /// <summary>
    /// A new record goes to the end of the history (the highest Index). A stored one keeps its
    /// place and takes the given name, if any.
    /// </summary>
    public bool Add(MacAddress address)
    {
        return Change(records =>
        {
            MacAddress? stored = records.Find(record => record.GetAddressBytes().SequenceEqual(address.GetAddressBytes()));
            if (stored == null)
            {
                records.Add(address);
            }
            else if (!string.IsNullOrEmpty(address.Name))
            {
                stored.Name = address.Name;
            }

            return true;
        });
    }

    public bool Add(byte[] address)
    {
        return Add(new MacAddress(address, string.Empty));
    }

    public bool Remove(byte[] address)
    {
        return Change(records => records.RemoveAll(record => record.GetAddressBytes().SequenceEqual(address)) > 0);
    }

    /// <summary>
    /// The records by Index, the most recent first.
    /// </summary>
    public List<MacAddress> GetAll()
    {
        lock (fileLock)
        {
            return Load();
        }
    }

    /// <summary>
    /// The active host is the one in use now, so it becomes the most recent.
    /// </summary>
    public bool SetActive(byte[] address)
    {
        return MoveToFront(address);
    }

    /// <summary>
    /// Stamps the record with the time of its connection.
    /// </summary>
    public bool SetConnected(byte[] address)
    {
        return Change(records =>
        {
            MacAddress? stored = records.Find(record => record.GetAddressBytes().SequenceEqual(address));
            if (stored != null)
            {
                stored.LastConnection = DateTime.Now;
            }

            return stored != null;
        });
    }

    public void ProcessDevicesRecord(byte[] address)
    {
        SetConnected(address);
    }

    public void MarkAsRecent(byte[] address)
    {
        MoveToFront(address);
    }

    public int GetDeviceCount()
    {
        return GetAll().Count;
    }

    /// <summary>
    /// The records of hosts that have connected before, the most recent first.
    /// </summary>
    public List<MacAddress> GetReconnectCandidates()
    {
        return GetAll().Where(record => record.GetLastConnection() != default).ToList();
    }

    #endregion

    #region Private methods

    private bool MoveToFront(byte[] address)
    {
        return Change(records =>
        {
            int index = records.FindIndex(record => record.GetAddressBytes().SequenceEqual(address));
            if (index > 0)
            {
                MacAddress record = records[index];
                records.RemoveAt(index);
                records.Insert(0, record);
            }

            return index >= 0;
        });
    }

    /// <summary>
    /// Reads the file, applies the change and, when it reports one, writes the records back with
    /// Index as their place in the history.
    /// </summary>
    private bool Change(Func<List<MacAddress>, bool> change)
    {
        lock (fileLock)
        {
            List<MacAddress> records = Load();
            if (!change(records))
            {
                return false;
            }

            for (int i = 0; i < records.Count; i++)
            {
                records[i].Index = i;
            }

            File.WriteAllText(filePath, JsonSerializer.Serialize(records));
            return true;
        }
    }

    private List<MacAddress> Load()
    {
        return File.Exists(filePath)
            ? JsonSerializer.Deserialize<List<MacAddress>>(File.ReadAllText(filePath)).OrderBy(record => record.Index).ToList()
            : new List<MacAddress>();
    }

    #endregion
}
