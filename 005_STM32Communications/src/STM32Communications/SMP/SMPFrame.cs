/*
 * Reassembles received serial bytes into frames and checks them. ProcessIncomingData waits for the
 * 0x06 0x09 start pair, collects bytes up to a 0x0A terminator and passes them to HandleFrame.
 * HandleFrame base64-decodes that text, checks the length prefix and the CRC16 over the data, then
 * raises FrameReady with only the data bytes; each rejection raises FrameError instead. The buffer
 * and frameStarted keep their values between calls, so a frame may arrive split across several
 * calls.
 */
namespace STM32Communications.SMP;

using System.Text;

public class SMPFrame
{
    private List<byte> buffer;
    private bool frameStarted;

    public event EventHandler<byte[]>? FrameReady;
    public event EventHandler<string>? FrameError;

    public SMPFrame()
    {
        buffer = new List<byte>(2048);
    }

    public void ProcessIncomingData(byte[] data)
    {
        foreach (byte b in data)
        {
            if (!frameStarted)
            {
                // Outside a frame, only 0x06 followed directly by 0x09 opens one; any other byte
                // empties the buffer, so bytes between frames are dropped.
                if (buffer.Count == 0 && b == 0x06)
                {
                    // initial frame start marker, keep going
                    buffer.Add(b);
                    continue;
                }
                else if (buffer.Count == 1 && buffer[0] == 0x06 && b == 0x09)
                {
                    // second frame start marker, start packet.
                    buffer.Clear();
                    frameStarted = true;
                    continue;
                }
                else
                {
                    // garbage
                    buffer.Clear();
                    continue;
                }
            }

            if (b == 0x0A)
            {
                HandleFrame(buffer.ToArray());
                frameStarted = false;
                buffer.Clear();
                continue;
            }

            buffer.Add(b);
            // The limit counts base64 characters after the start pair, not decoded bytes; the
            // partial frame is discarded and the next start pair is awaited.
            if (buffer.Count > 1024)
            {
                FrameError?.Invoke(this, "Frame exceeded maximum size");
                frameStarted = false;
                buffer.Clear();
                continue;
            }
        }
    }

    public void HandleFrame(byte[] base64Frame)
    {
        if (base64Frame == null || base64Frame.Length == 0)
            return;

        string base64String = Encoding.ASCII.GetString(base64Frame);
        byte[] decoded;
        try
        {
            decoded = Convert.FromBase64String(base64String);
        }
        catch (FormatException)
        {
            FrameError?.Invoke(this, "Invalid base64 frame");
            return;
        }

        if (decoded.Length < 4)
        {
            FrameError?.Invoke(this, $"Frame decoded too small ({decoded.Length} < 4)");
            return;
        }
        // The decoded layout is a two-byte big-endian length, the data, then a two-byte CRC. The
        // length covers data plus CRC, so 10 data bytes give a length of 12 and 14 decoded bytes.
        ushort rawtotalLen = (ushort)((decoded[0] << 8) | decoded[1]);
        if (decoded.Length != rawtotalLen + 2)
        {
            FrameError?.Invoke(this, $"Frame length mismatch ({decoded.Length} != {rawtotalLen + 2})");
            return;
        }

        if (rawtotalLen < 2)
        {
            FrameError?.Invoke(this, "Invalid CRC: received length < 2");
            return;
        }

        int dataLen = rawtotalLen - 2;
        ushort receivedCRC = (ushort)((decoded[2 + dataLen] << 8) | decoded[2 + dataLen + 1]);
        byte[] data = new byte[dataLen];
        Array.Copy(decoded, 2, data, 0, dataLen);

        ushort computedCRC = CRC16.Compute(data, dataLen);
        if (receivedCRC != computedCRC)
        {
            FrameError?.Invoke(this, $"CRC mismatch: received {receivedCRC:X4}, computed {computedCRC:X4}");
            return;
        }

        FrameReady?.Invoke(this, data);
    }
}
