// Stand-in for the braille device on USB HID: its STM32 controller and nRF52 radio answer the
// protobuf reports (report ID 9: type, length, up to 60 bytes of message) from their own state: the
// versions and serial numbers they are given, the modifier keys and tables they keep, the system
// events and Bluetooth commands they receive, and the nRF firmware image they check.
using Google.Protobuf;
using HidSharp;
using STM32Communications.Hid.Interfaces;
using STM32Communications.HidInterface.Enums;
using STM32Communications.KeyCode;
using STMBraille2Qwerty;

namespace DeviceStandIn;

public sealed class BrailleDevice : HidDevice, IHidDevice
{
    private const byte ReportId = 9;
    private const int ReportLength = 63;

    // Vendor page, one collection, report 9 with 62 bytes of input and 62 bytes of output.
    private static readonly byte[] Descriptor =
    [
        0x06, 0x00, 0xFF, 0x09, 0x01, 0xA1, 0x01, 0x15, 0x00, 0x26, 0xFF, 0x00, 0x75, 0x08, 0x95, 0x3E,
        0x85, ReportId, 0x09, 0x01, 0x81, 0x02, 0x09, 0x01, 0x91, 0x02, 0xC0,
    ];

    private SmpImageReceiver? _update;

    public string ModelName { get; set; } = "";
    public string BoardRevision { get; set; } = "";
    public Version StmFirmware { get; set; } = new(0, 0, 0, 0);
    public Version NrfFirmware { get; set; } = new(0, 0, 0, 0);
    public string StmSerialNumber { get; set; } = "";
    public string NrfSerialNumber { get; set; } = "";

    public bool ModifierKeysEnabled { get; private set; }
    public List<SystemEvents> SystemEvents { get; } = [];
    public byte[] BrailleToQwerty { get; } = new byte[BrailleToKeyCode.BrlToQwertyMapSize];
    public byte[] FnBrailleToQwerty { get; } = new byte[BrailleToKeyCode.BrlToQwertyMapSize];
    public uint State { get; private set; }

    /// <summary>Bluetooth hosts the radio can reach: MAC address in hex → name.</summary>
    public Dictionary<string, string> HostsInRange { get; } = [];
    public List<string> PairedHosts { get; } = [];
    /// <summary>The hosts connected, and the one of them the device works with.</summary>
    public List<string> ConnectedHosts { get; } = [];
    public string? ActiveHost { get; private set; }

    /// <summary>The computer's Bluetooth address, as the program gave it.</summary>
    public string? ComputerAddress { get; private set; }

    /// <summary>The nRF firmware installed by the last update whose image checked out.</summary>
    public byte[]? NrfImage { get; private set; }

    public override string DevicePath => "stand-in:" + ModelName;
    public override int ProductID => 0;
    public override int VendorID => 0;
    public override int ReleaseNumberBcd => 0;

    public override int GetMaxInputReportLength() => ReportLength;
    public override int GetMaxOutputReportLength() => ReportLength;
    public override int GetMaxFeatureReportLength() => 0;
    public override byte[] GetRawReportDescriptor() => (byte[])Descriptor.Clone();
    public override string GetFileSystemName() => DevicePath;
    public override string GetProductName(GetStringFlags flags) => ModelName;

    protected override DeviceStream OpenDeviceDirectly(OpenConfiguration openConfig) => new BrailleDeviceStream(this);

    /// <summary>
    /// Answers one output report with the input reports the device sends back.
    /// </summary>
    internal IEnumerable<byte[]> Answer(byte[] report)
    {
        if (report.Length < 3 || report[0] != ReportId)
        {
            return [];
        }
        MessageType type = (MessageType)report[1];
        byte[] data = report.AsSpan(3, Math.Min(report[2], report.Length - 3)).ToArray();
        lock (this)
        {
            switch (type)
            {
                case MessageType.STM_VERSION_INFO:
                    return [Reply(type, Version(StmFirmware))];
                case MessageType.NRF_VERSION_INFO:
                    return [Reply(type, Version(NrfFirmware))];
                case MessageType.STM_SERIAL_NUMBER:
                case MessageType.NRF_SERIAL_NUMBER:
                    SerialNumberInfo serial = SerialNumberInfo.Parser.ParseFrom(data);
                    serial.SerialNumber = type == MessageType.STM_SERIAL_NUMBER ? StmSerialNumber : NrfSerialNumber;
                    return [Reply(type, serial)];
                case MessageType.STM_UTILS:
                    return [Reply(type, Utils(STMUtils.Parser.ParseFrom(data)))];
                case MessageType.STM_BRAILLE_2_QWERTY:
                    StoreTableChunk(STMBraille2Qwerty.STMBraille2Qwerty.Parser.ParseFrom(data));
                    return [];
                case MessageType.STM_STATE:
                    STMState state = STMState.Parser.ParseFrom(data);
                    State = state.State;
                    return [Reply(type, new STMState { CommandID = (uint)STMStateCommands.STM_STATE_BIT_FIELD, State = State })];
                case MessageType.NRF_BLE_CONN:
                    return Bluetooth(NRFBleConn.Parser.ParseFrom(data));
                case MessageType.NRF_UPDATE:
                    return Update(NRFUpdate.Parser.ParseFrom(data));
                default:
                    return [];
            }
        }
    }

    private VersionInfo.VersionInfo Version(Version firmware) => new()
    {
        FirmwareVersion = new() { Major = (uint)firmware.Major, Minor = (uint)firmware.Minor, Patch = (uint)firmware.Build, Build = (uint)firmware.Revision },
        HardwareVersion = new() { ProductName = ByteString.CopyFromUtf8(ModelName), BoardRevision = ByteString.CopyFromUtf8(BoardRevision) },
    };

    private STMUtils Utils(STMUtils request)
    {
        switch ((STMUtilsCommands)request.CommandID)
        {
            case STMUtilsCommands.GET_MODIFIER_KEYS_ENABLED:
                break;
            case STMUtilsCommands.SET_MODIFIER_KEYS_ENABLED:
                ModifierKeysEnabled = request.ModifierKeysEnabled;
                break;
            case STMUtilsCommands.NOTIFY_SYSTEM_EVENT:
                SystemEvents.Add((SystemEvents)request.SystemEvent);
                break;
            default:
                return new STMUtils { CommandID = (uint)STMUtilsCommands.STM_UTILS_ERROR };
        }
        return new STMUtils { CommandID = request.CommandID, ModifierKeysEnabled = ModifierKeysEnabled, SystemEvent = request.SystemEvent };
    }

    private void StoreTableChunk(STMBraille2Qwerty.STMBraille2Qwerty chunk)
    {
        bool fn = chunk.Command is Command.StmFnBrailleToQwertyStart or Command.StmFnBrailleToQwertyContinue;
        byte[] table = fn ? FnBrailleToQwerty : BrailleToQwerty;
        if (chunk.Command is Command.StmBrailleToQwertyStart or Command.StmFnBrailleToQwertyStart)
        {
            Array.Clear(table);
        }
        BrailleToKeyCode.ParseProtobufMap(chunk.Map, table);
    }

    private IEnumerable<byte[]> Bluetooth(NRFBleConn request)
    {
        byte[] mac = request.MacAddress.ToByteArray();
        string host = Convert.ToHexString(mac);
        HostsInRange.TryGetValue(host, out string? name);
        switch ((NRFBleConnCommands)request.CommandID)
        {
            case NRFBleConnCommands.CONNECT:
                return name == null ? [Ble(NRFBleConnCommands.ADVERTISEMENT_TIMEDOUT, mac)] : Connect(host, name);
            case NRFBleConnCommands.ADD_DEVICE:
                // Advertising: each host in range that is not paired yet pairs and connects.
                return HostsInRange.Where(inRange => !PairedHosts.Contains(inRange.Key)).ToList()
                    .SelectMany(inRange => Connect(inRange.Key, inRange.Value)).ToList();
            case NRFBleConnCommands.SET_COM_MAC_ADDR:
                // The radio keeps the computer's address and answers with it.
                ComputerAddress = host;
                return [Ble(NRFBleConnCommands.SET_COM_MAC_ADDR, mac)];
            case NRFBleConnCommands.ACTIVATE_CONN when PairedHosts.Contains(host):
                ActiveHost = host;
                return [Ble(NRFBleConnCommands.NEW_ACTIVE_CONN, mac, name)];
            case NRFBleConnCommands.DISCONNECT when ConnectedHosts.Remove(host):
                ActiveHost = ActiveHost == host ? null : ActiveHost;
                return [Ble(NRFBleConnCommands.CONN_DISCONNECTED, mac, name)];
            case NRFBleConnCommands.PERMANENTLY_REMOVE when PairedHosts.Remove(host):
                ConnectedHosts.Remove(host);
                ActiveHost = ActiveHost == host ? null : ActiveHost;
                return [Ble(NRFBleConnCommands.CONN_PERMANENTLY_REMOVED, mac, name)];
            case NRFBleConnCommands.UNPAIR_ALL:
                PairedHosts.Clear();
                ConnectedHosts.Clear();
                ActiveHost = null;
                return [];
            case NRFBleConnCommands.START_FIRST_SCAN:
                return [Ble(NRFBleConnCommands.END_FIRST_SCAN)];
            case NRFBleConnCommands.RECONNECT_DEVICES:
                return [Ble(NRFBleConnCommands.END_RECONNECT_DEVICES)];
            case NRFBleConnCommands.GET_ADVERTISING_NAME:
                return [Ble(NRFBleConnCommands.ADVERTISING_NAME, name: ModelName)];
            default:
                return [Ble(NRFBleConnCommands.NRF_BLE_CONN_ERROR, mac)];
        }
    }

    /// <summary>
    /// A host in range connects, pairing first when it is new.
    /// </summary>
    private List<byte[]> Connect(string host, string name)
    {
        byte[] mac = Convert.FromHexString(host);
        List<byte[]> replies = [];
        if (!PairedHosts.Contains(host))
        {
            PairedHosts.Add(host);
            replies.Add(Ble(NRFBleConnCommands.PAIRING_SUCCESSFUL, mac, name));
        }
        if (!ConnectedHosts.Contains(host))
        {
            ConnectedHosts.Add(host);
        }
        replies.Add(Ble(NRFBleConnCommands.CONN_CONNECTED, mac, name));
        return replies;
    }

    private byte[] Ble(NRFBleConnCommands command, byte[]? mac = null, string? name = null) =>
        Reply(MessageType.NRF_BLE_CONN, new NRFBleConn
        {
            CommandID = (uint)command,
            MacAddress = ByteString.CopyFrom(mac ?? []),
            Name = ByteString.CopyFromUtf8(name ?? ""),
            Id = (uint)(PairedHosts.IndexOf(Convert.ToHexString(mac ?? [])) + 1),
        });

    private IEnumerable<byte[]> Update(NRFUpdate request)
    {
        switch ((NRFUpdateCommands)request.CommandID)
        {
            case NRFUpdateCommands.PREPARE_NRF:
                _update = new SmpImageReceiver();
                return [UpdateReply(NRFUpdateCommands.NRF_READY)];
            case NRFUpdateCommands.SMP_DATA_PACKET when _update != null:
                return _update.Receive(request.Data.ToByteArray()).Select(slice => UpdateReply(NRFUpdateCommands.SMP_DATA_PACKET, slice)).ToList();
            case NRFUpdateCommands.RESET_NRF when _update != null:
                byte[]? image = _update.CheckedImage();
                _update = null;
                NrfImage = image ?? NrfImage;
                return [UpdateReply(image != null ? NRFUpdateCommands.CONFIRMATION_TOKEN : NRFUpdateCommands.NRF_UPDATE_ERROR)];
            default:
                return [];
        }
    }

    private static byte[] UpdateReply(NRFUpdateCommands command, byte[]? data = null) =>
        Reply(MessageType.NRF_UPDATE, new NRFUpdate { CommandID = (uint)command, Data = ByteString.CopyFrom(data ?? []) });

    /// <summary>
    /// One input report: report ID, message type, length, then the encoded message.
    /// </summary>
    private static byte[] Reply(MessageType type, IMessage message)
    {
        byte[] data = message.ToByteArray();
        byte[] report = new byte[ReportLength];
        report[0] = ReportId;
        report[1] = (byte)type;
        report[2] = (byte)data.Length;
        data.CopyTo(report, 3);
        return report;
    }
}
