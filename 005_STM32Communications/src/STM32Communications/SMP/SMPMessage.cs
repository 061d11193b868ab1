/*
 * Combines an SMPHeader with a CBOR payload. Encode writes the eight header bytes followed by the
 * CBOR bytes, with Length taken from the payload size, and Decode reverses this. The subclasses
 * set GroupId, Operation, CommandId and Payload before Encode is called.
 */
using System.Text;
using Zaltaria.NLogger;
using PeterO.Cbor;

namespace STM32Communications.SMP;

public class SMPMessage
{
    private SMPHeader header;
    private CBORObject payload;

    public SMPMessage()
    {
        header = new SMPHeader();
        payload = CBORObject.NewMap();
    }

    public SMPHeader Header { get => header; set => header = value; }
    public CBORObject Payload { get => payload; set => payload = value; }

    public byte[] Encode()
    {
        byte[] payloadBytes = Payload.EncodeToBytes();
        // Length is written on a clone, so the stored Header keeps whatever Length it had.
        SMPHeader headerWithLen = Header.Clone();
        headerWithLen.Length = (ushort)payloadBytes.Length;
        byte[] headerBytes = headerWithLen.Encode();
        byte[] totalBuffer = new byte[headerBytes.Length + payloadBytes.Length];
        Buffer.BlockCopy(headerBytes, 0, totalBuffer, 0, headerBytes.Length);
        Buffer.BlockCopy(payloadBytes, 0, totalBuffer, headerBytes.Length, payloadBytes.Length);
        return totalBuffer;
    }

    public bool Decode(byte[] buffer)
    {
        if (!Header.Decode(buffer))
            return false;
        // Bytes beyond eight plus Length are ignored. On this failure or a CBOR failure, Header
        // already holds the decoded values even though false is returned.
        if (buffer.Length < (8 + Header.Length))
            return false;

        if (Header.Length > 0)
        {
            byte[] payloadBytes = new byte[Header.Length];
            Buffer.BlockCopy(buffer, 8, payloadBytes, 0, Header.Length);
            try
            {
                Payload = CBORObject.DecodeFromBytes(payloadBytes);
            }
            catch (Exception cborException)
            {
                NLogger.Error("CBORException in Decode", cborException);
                return false;
            }
        }
        else
        {
            // A zero-length payload decodes as an empty map rather than keeping the previous
            // payload.
            Payload = CBORObject.NewMap();
        }
        return true;
    }

    public void Dump()
    {
        StringBuilder sb = new StringBuilder("\nSMP message");
        sb.AppendLine();
        sb.AppendLine($"Op V F: {Header.Operation}, {Header.Version}, {Header.Flags:X2} #{Header.Sequence}");
        sb.AppendLine($"Len G ID: {Header.Length}, {Header.GroupId}, {Header.CommandId}");
        sb.AppendLine($"Payload:\n{Payload}");
        sb.AppendLine("--------------");
        NLogger.Debug(sb.ToString());
    }
}
