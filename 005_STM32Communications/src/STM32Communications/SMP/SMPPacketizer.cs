/*
 * Splits an encoded SMP message into serial frames. It adds a two-byte length and a CRC16 of the
 * whole body, base64-encodes pieces sized to the MTU, and wraps each piece between marker bytes
 * and a 0x0A. It then cuts any frame longer than hidMtuSize into raw pieces. The frames must be
 * sent in list order, because only the first holds the length and only the last holds the CRC.
 */
namespace STM32Communications.SMP;

public class SMPPacketizer
{
    private readonly int mtuSize;
    private readonly int hidMtuSize;
    private readonly int binaryChunkSize;

    public SMPPacketizer(int mtuSize = 127, int hidMtuSize = 56)
    {
        this.mtuSize = mtuSize;
        this.hidMtuSize = hidMtuSize;
        if (mtuSize < 4)
        {
            binaryChunkSize = 0;
        }
        else
        {
            int usableB64 = mtuSize - 3;
            // Base64 turns every 3 bytes into 4 characters, and each frame spends three bytes on
            // the two markers and the newline. With the default 127 this leaves 124 characters,
            // which is 93 binary bytes per frame.
            binaryChunkSize = (usableB64 / 4) * 3;
        }
    }

    public List<byte[]> CreateFrames(byte[] body)
    {
        List<byte[]> finalFrames = new List<byte[]>();

        List<byte[]> frameList = new List<byte[]>();

        ushort crc = CRC16.Compute(body, body.Length);
        // The length counts the body plus the two CRC bytes, matching the check in
        // SMPFrame.HandleFrame.
        ushort len = (ushort)(body.Length + 2);

        if (body.Length + 4 <= binaryChunkSize)
        {
            List<byte> rawFrame = new List<byte>();
            AppendBigEndian(rawFrame, len);
            rawFrame.AddRange(body);
            AppendBigEndian(rawFrame, crc);
            byte[] b64Full = System.Text.Encoding.ASCII.GetBytes(Convert.ToBase64String(rawFrame.ToArray()));
            WrapFrame(frameList, 0x06, 0x09, b64Full);
        }
        else
        {
            int offset = 0;
            // The first frame spends two bytes on the length, so with the default MTU it carries
            // 91 body bytes. Middle frames carry up to 93, and the last frame needs room for the
            // two CRC bytes.
            int firstChunk = Math.Min(body.Length, binaryChunkSize - 2);
            List<byte> firstFrame = new List<byte>();
            AppendBigEndian(firstFrame, len);
            firstFrame.AddRange(body.Take(firstChunk));
            byte[] b64First = System.Text.Encoding.ASCII.GetBytes(Convert.ToBase64String(firstFrame.ToArray()));
            WrapFrame(frameList, 0x06, 0x09, b64First);
            offset += firstChunk;

            while (offset <= body.Length)
            {
                int remaining = body.Length - offset;
                if (remaining + 2 <= binaryChunkSize)
                {
                    List<byte> lastFrame = new List<byte>();
                    lastFrame.AddRange(body.Skip(offset).Take(remaining));
                    AppendBigEndian(lastFrame, crc);
                    byte[] b64Last = System.Text.Encoding.ASCII.GetBytes(Convert.ToBase64String(lastFrame.ToArray()));
                    // Continuation frames use the marker pair 0x04, 20 instead of 0x06, 0x09. If
                    // the first frame already took the whole body, this last frame holds only the
                    // CRC.
                    WrapFrame(frameList, 0x04, 20, b64Last);
                    break;
                }
                else
                {
                    int chunkSize = Math.Min(remaining, binaryChunkSize);
                    List<byte> middleFrame = new List<byte>();
                    middleFrame.AddRange(body.Skip(offset).Take(chunkSize));
                    byte[] b64Middle = System.Text.Encoding.ASCII.GetBytes(Convert.ToBase64String(middleFrame.ToArray()));
                    WrapFrame(frameList, 0x04, 20, b64Middle);
                    offset += chunkSize;
                }
            }
        }

        foreach (var frame in frameList)
        {
            // Pieces are not wrapped again; with the default 56, a 127-byte frame becomes pieces
            // of 56, 56 and 15 bytes.
            if (frame.Length <= hidMtuSize)
                finalFrames.Add(frame);
            else
            {
                int offset = 0;
                while (offset < frame.Length)
                {
                    int chunkLen = Math.Min(hidMtuSize, frame.Length - offset);
                    byte[] part = new byte[chunkLen];
                    Array.Copy(frame, offset, part, 0, chunkLen);
                    finalFrames.Add(part);
                    offset += chunkLen;
                }
            }
        }

        return finalFrames;
    }

    private static void AppendBigEndian(List<byte> dest, ushort value)
    {
        dest.Add((byte)(value >> 8));
        dest.Add((byte)(value & 0xFF));
    }

    private static void WrapFrame(List<byte[]> dest, byte flag1, byte flag2, byte[] b64Data)
    {
        List<byte> combined = new List<byte>();
        combined.Add(flag1);
        combined.Add(flag2);
        combined.AddRange(b64Data);
        combined.Add(0x0A);
        dest.Add(combined.ToArray());
    }
}
