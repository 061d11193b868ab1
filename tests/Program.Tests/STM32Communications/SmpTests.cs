using System.Text;
using STM32Communications.SMP;

namespace Program.Tests.STM32Communications;

/// <summary>
/// The SMP framing the nRF firmware update rests on.
/// </summary>
public class SmpTests
{
    [Fact]
    public void Crc16IsXmodemOverTheFirstLenBytes()
    {
        Assert.Equal(0x31C3, CRC16.Compute("123456789!"u8.ToArray(), 9));
    }

    [Fact]
    public void HeaderIsEightBigEndianBytesWithOperationAndVersionInTheFirst()
    {
        var header = new SMPHeader { Operation = 2, Length = 0x1234, GroupId = 1, Sequence = 7, CommandId = 1 };

        byte[] encoded = header.Encode();

        Assert.Equal(new byte[] { 0x0A, 0x00, 0x12, 0x34, 0x00, 0x01, 0x07, 0x01 }, encoded);
        var decoded = new SMPHeader();
        Assert.True(decoded.Decode(encoded));
        Assert.Equal((2, 1, 0x1234, 1, 7, 1), (decoded.Operation, decoded.Version, decoded.Length, decoded.GroupId, decoded.Sequence, decoded.CommandId));
        Assert.False(decoded.Decode(new byte[7]));
    }

    [Fact]
    public void PacketizerWrapsLengthBodyAndCrcInBase64FramesCutToHidSize()
    {
        byte[] body = Enumerable.Range(0, 80).Select(i => (byte)i).ToArray();

        List<byte[]> slices = new SMPPacketizer(127, 56).CreateFrames(body);

        Assert.Equal([56, 56, 3], slices.Select(s => s.Length));
        byte[] frame = slices.SelectMany(s => s).ToArray();
        Assert.Equal(new byte[] { 0x06, 0x09 }, frame[..2]);
        Assert.Equal(0x0A, frame[^1]);
        byte[] raw = Convert.FromBase64String(Encoding.ASCII.GetString(frame[2..^1]));
        ushort crc = CRC16.Compute(body, body.Length);
        Assert.Equal([0, 82, .. body, (byte)(crc >> 8), (byte)crc], raw);

        // A longer body: a first frame, then continuation frames, each 0x0A-ended.
        string[] frames = Encoding.ASCII.GetString(new SMPPacketizer().CreateFrames(new byte[300]).SelectMany(s => s).ToArray()).Split('\n')[..^1];
        Assert.Equal("\u0006\t", frames[0][..2]);
        Assert.All(frames[1..], f => Assert.Equal("\u0004\u0014", f[..2]));
        Assert.Equal(304, frames.Sum(f => Convert.FromBase64String(f[2..]).Length));

        // A body that just fills the first frame, or leaves a whole frame's worth at the end, still ends with its CRC.
        foreach (int length in new[] { 90, 184 })
        {
            byte[] edge = Enumerable.Range(0, length).Select(i => (byte)i).ToArray();
            string[] parts = Encoding.ASCII.GetString(new SMPPacketizer().CreateFrames(edge).SelectMany(s => s).ToArray()).Split('\n')[..^1];
            ushort edgeCrc = CRC16.Compute(edge, edge.Length);
            Assert.Equal([.. edge, (byte)(edgeCrc >> 8), (byte)edgeCrc], parts.SelectMany(f => Convert.FromBase64String(f[2..])).ToArray()[2..]);
        }
    }

    [Fact]
    public void FrameReaderJoinsSlicesAndRejectsABadCrc()
    {
        byte[] body = [1, 2, 3, 4, 5];
        var reader = new SMPFrame();
        byte[]? ready = null;
        string? error = null;
        reader.FrameReady += (_, data) => ready = data;
        reader.FrameError += (_, message) => error = message;

        reader.ProcessIncomingData([0x41, 0x0A]);
        foreach (byte[] slice in new SMPPacketizer(127, 4).CreateFrames(body))
        {
            reader.ProcessIncomingData(slice);
        }
        Assert.Equal(body, ready);
        Assert.Null(error);

        reader.HandleFrame(Encoding.ASCII.GetBytes(Convert.ToBase64String([0, 7, .. body, 0, 0])));
        Assert.StartsWith("CRC mismatch", error);
    }
}
