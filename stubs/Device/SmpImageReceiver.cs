// Stand-in for the nRF52's SMP image manager: joins the base64 frames of each SMP packet (first
// frame 0x06 0x09, continuation frames 0x04 0x14, each ended by 0x0A), checks the packet's CRC,
// stores the image chunks it gets and answers each with the offset it has reached.
using System.Security.Cryptography;
using System.Text;
using PeterO.Cbor;
using STM32Communications.SMP;

namespace DeviceStandIn;

internal sealed class SmpImageReceiver
{
    private const byte ImageGroup = 1;
    private const byte UploadCommand = 1;
    private const byte WriteOperation = 2;
    private const byte WriteResponse = 3;
    private const int InvalidArgument = 3;

    private readonly List<byte> _frame = [];
    private readonly List<byte> _packet = [];
    private byte[]? _image;
    private byte[]? _sha;
    private int _received;

    /// <summary>
    /// Takes one slice of frames; gives the slices of the answers to the packets it completes.
    /// </summary>
    public IEnumerable<byte[]> Receive(byte[] slice)
    {
        List<byte[]> answers = [];
        foreach (byte b in slice)
        {
            if (b != 0x0A)
            {
                _frame.Add(b);
                continue;
            }
            byte[] frame = [.. _frame];
            _frame.Clear();
            if (frame.Length >= 2 && frame[0] == 0x06 && frame[1] == 0x09)
            {
                _packet.Clear();
            }
            else if (frame.Length < 2 || frame[0] != 0x04 || frame[1] != 0x14)
            {
                continue;
            }
            _packet.AddRange(Convert.FromBase64String(Encoding.ASCII.GetString(frame, 2, frame.Length - 2)));
            if (_packet.Count >= 2 && _packet.Count == ((_packet[0] << 8) | _packet[1]) + 2)
            {
                answers.AddRange(Answer([.. _packet]));
                _packet.Clear();
            }
        }
        return answers;
    }

    /// <summary>
    /// The whole image when it arrived in full and matches the SHA-256 sent with its first chunk.
    /// </summary>
    public byte[]? CheckedImage() =>
        _image != null && _received == _image.Length && SHA256.HashData(_image).SequenceEqual(_sha!) ? _image : null;

    private IEnumerable<byte[]> Answer(byte[] packet)
    {
        byte[] body = packet[2..^2];
        SMPMessage request = new();
        if (((packet[^2] << 8) | packet[^1]) != CRC16.Compute(body, body.Length) || !request.Decode(body)
            || request.Header.GroupId != ImageGroup || request.Header.CommandId != UploadCommand || request.Header.Operation != WriteOperation)
        {
            return [];
        }
        CBORObject answer = CBORObject.NewMap();
        answer.Add(SMPConstants.RC, Store(request.Payload) ? 0 : InvalidArgument);
        answer.Add(SMPConstants.OFF, _received);
        SMPMessage response = new() { Payload = answer };
        response.Header.Operation = WriteResponse;
        response.Header.GroupId = ImageGroup;
        response.Header.CommandId = UploadCommand;
        response.Header.Sequence = request.Header.Sequence;
        return new SMPPacketizer().CreateFrames(response.Encode());
    }

    private bool Store(CBORObject chunk)
    {
        int offset = chunk["off"].AsInt32();
        byte[] data = chunk["data"].GetByteString();
        if (offset == 0)
        {
            _image = new byte[chunk["len"].AsInt32()];
            _sha = chunk["sha"].GetByteString();
            _received = 0;
        }
        if (_image == null || offset != _received || offset + data.Length > _image.Length)
        {
            return false;
        }
        data.CopyTo(_image, offset);
        _received += data.Length;
        return true;
    }
}
