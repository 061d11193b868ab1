/*
 * Holds the eight-byte SMP header and converts it to and from its wire form; SMPMessage clones it
 * when encoding, so the caller's Length stays untouched.
 */
namespace STM32Communications.SMP;

public class SMPHeader
{
    private byte operation;
    private byte version;
    private byte flags;
    private ushort length;
    private ushort groupId;
    private byte sequence;
    private byte commandId;

    public SMPHeader()
    {
        // Defaults are operation 0 and version 1, with all other fields zero.
        Operation = 0b000;
        Version = 0x01;
        flags = 0x00;
        length = 0x00;
        groupId = 0x00;
        sequence = 0x00;
        commandId = 0x00;
    }

    public SMPHeader(SMPHeader header)
    {
        Operation = header.Operation;
        Version = header.Version;
        flags = header.Flags;
        length = header.Length;
        groupId = header.GroupId;
        sequence = header.Sequence;
        commandId = header.CommandId;
    }

    public byte Operation { get => operation; set => operation = value; }
    public byte Version { get => version; set => version = value; }
    public byte Flags { get => flags; set => flags = value; }
    public ushort Length { get => length; set => length = value; }
    public ushort GroupId { get => groupId; set => groupId = value; }
    public byte Sequence { get => sequence; set => sequence = value; }
    public byte CommandId { get => commandId; set => commandId = value; }


    public SMPHeader Clone()
    {
        return new SMPHeader(this);
    }

    /// <summary>
    /// Byte 0 packs Operation into bits 0-2 and Version into bits 3-4, so wider values are
    /// truncated; operation 2 with version 1 gives 0x0A. Length and GroupId are big-endian.
    /// </summary>
    public byte[] Encode()
    {
        return new byte[8] {
            (byte)((Operation & 0x07) | ((Version & 0x03) << 3)),
            Flags,
            (byte)(Length >> 8), (byte)(Length & 0xFF),
            (byte)(GroupId >> 8), (byte)(GroupId & 0xFF),
            Sequence,
            CommandId
        };
    }

    /// <summary>
    /// Returns false without touching any field when fewer than eight bytes are given; bytes past
    /// the eighth are ignored here and read as payload by SMPMessage.
    /// </summary>
    public bool Decode(byte[] buffer)
    {
        if (buffer == null || buffer.Length < 8)
            return false;
        Operation = (byte)(buffer[0] & 0x07);
        Version = (byte)((buffer[0] >> 3) & 0x03);
        Flags = buffer[1];
        Length = (ushort)((buffer[2] << 8) | buffer[3]);
        GroupId = (ushort)((buffer[4] << 8) | buffer[5]);
        Sequence = buffer[6];
        CommandId = buffer[7];
        return true;
    }
}
