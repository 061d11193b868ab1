using STM32Communications.HidInterface.Enums;
using System;

namespace STM32Communications.HidInterface.Structs
{
    /// <summary>
    /// Wire frame: 3 header bytes (version, type, length) followed by up to 60 data bytes, always
    /// 63 bytes in total. default(ProtobufMessage) skips the constructor, leaving Data null and the
    /// version at 0.
    /// </summary>
    public struct ProtobufMessage
    {
        // Vendor-specific constants for Protobuf Interface
        public const int MaxMessageSize = 63;

        // Header size for ProtobufMessage:
        // 1 byte for Version + 1 byte for Type + 1 byte for DataLength = Must always be present
        public const int HeaderSize = 3;

        // Max Data length = Max message length - header length
        public const int MaxDataLength = 60;

        // Message fields
        private byte _version;
        private MessageType _type;
        private byte _dataLength;
        private byte[] _data;

        // Unique ID for each command
        private uint _commandID;

        // Constructor
        public ProtobufMessage()
        {
            _commandID = 0;
            // Every message built through this constructor carries protocol version 9.
            SetProtocolVersion(9); // Set the version to 9
            Type = MessageType.UNDEFINED;
            DataLength = 0;
            // Data is allocated at full capacity. DataLength, not Data.Length, marks how much of
            // it is used.
            Data = new byte[MaxDataLength];
        }

        private readonly byte GetProtocolVersion() => _version;
        private void SetProtocolVersion(byte value) => _version = value;

        // Type property
        public MessageType Type
        {
            get => _type;
            set => _type = value;
        }

        // DataLength property
        public byte DataLength
        {
            get => _dataLength;
            set => _dataLength = value;
        }

        // Data property
        public byte[] Data
        {
            get => _data;
            set => _data = value;
        }

        /// <summary>
        /// CommandID is never written into the buffer produced by ToBuffer.
        /// </summary>
        public uint CommandID 
        {
            get => _commandID;
            set => _commandID = value;
        }

        // Create buffer from the struct ProtobufMessage
        public readonly byte[] ToBuffer()
        {
            // The buffer is always the full 63 bytes and the unused tail stays zero.
            byte[] buffer = new byte[MaxMessageSize];
            buffer[0] = GetProtocolVersion();
            buffer[1] = (byte)Type;
            // The length byte is clamped to Data.Length. Example: DataLength 70 with a 60-byte
            // Data writes 60.
            buffer[2] = DataLength <= Data.Length ? DataLength : (byte)Data.Length;
            // The copy is also capped at 60 bytes so it never overruns the 63-byte buffer.
            Array.Copy(Data, 0, buffer, HeaderSize, Math.Min((int)buffer[2], MaxDataLength));
            return buffer;
        }

        // For debugging purposes
        public override readonly string ToString()
        {
            // Throws if DataLength exceeds Data.Length, because unlike ToBuffer this does not
            // clamp.
            return $"Version: {GetProtocolVersion()}, " +
                   $"Type: {Type}, " +
                   $"DataLength: {DataLength}, " +
                   $"Data: [{BitConverter.ToString(Data, 0, DataLength)}], " +
                   $"CommandID: {CommandID}";
        }

    }
}
