/*
 * Builds group 1 requests: an empty image-state query and chunked image-upload payloads.
 */
namespace STM32Communications.SMP;

using System.Security.Cryptography;
using PeterO.Cbor;

public class SMPImageMessage : SMPMessage
{
    public SMPImageMessage() : base()
    {
        Header.GroupId = 1;
    }

    public void GetImagesState()
    {
        Payload = CBORObject.NewMap();
        Header.Operation = 0;
        Header.CommandId = 0;
    }

    /// <summary>
    /// Sends up to 512 bytes from offset; only the first chunk also carries the total length and a
    /// SHA-256 of the whole image. A 1300-byte image uses offsets 0, 512 and 1024, with chunks of
    /// 512, 512 and 276 bytes.
    /// </summary>
    public void UploadImage(byte[] firmware, int offset)
    {
        int totalLen = firmware.Length;
        int chunkSize = Math.Min(512, totalLen - offset);
        byte[] chunk = new byte[chunkSize];
        Array.Copy(firmware, offset, chunk, 0, chunkSize);

        CBORObject map = CBORObject.NewMap();
        if (offset == 0)
        {
            map.Add("len", totalLen);
            byte[] hash = SHA256.HashData(firmware);
            map.Add("sha", CBORObject.FromObject(hash));
        }
        map.Add("off", offset);
        map.Add("data", CBORObject.FromObject(chunk));

        Header.Operation = 2;
        Header.CommandId = 1;
        Payload = map;
    }
}
