using Google.Protobuf;
using STM32Communications.KeyCode;

namespace Program.Tests.STM32Communications;

public class BrailleToKeyCodeTests
{
    [Fact]
    public void MapSurvivesChunkedEncodingAndDecoding()
    {
        var chunk = new STMBraille2Qwerty.STMBraille2Qwerty { Map = ByteString.CopyFrom(new byte[56]) };
        byte[] sparse = new byte[256];
        sparse[1] = 0x04;
        sparse[3] = 0x05;
        ushort index = 1;
        Assert.True(BrailleToKeyCode.SerializeProtobufMap(sparse, ref chunk, ref index));
        Assert.Equal(new byte[] { 0x04, 0x83, 0x05 }, chunk.Map.ToByteArray());

        // The Fn table with entries past dot 6 (index 64 and up) and gaps, in 16-byte chunks.
        byte[] table = new BrailleToKeyCode().fnBrlToQwerty;
        table[64] = 0x28;
        table[65] = 0x29;
        table[200] = 0x2A;
        table[255] = 0x2B;
        byte[] parsed = new byte[256];
        index = 1;
        bool done;
        do
        {
            chunk.Map = ByteString.CopyFrom(new byte[16]);
            done = BrailleToKeyCode.SerializeProtobufMap(table, ref chunk, ref index);
            BrailleToKeyCode.ParseProtobufMap(chunk.Map, parsed);
        } while (!done);

        Assert.Equal(table, parsed);
    }
}
