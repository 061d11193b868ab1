/*
 * Holds the settings of one device: a name and description fixed after construction, plus an
 * optional port, baud rate, timeout and maximum packet size that can still be changed through get
 * and set methods. Two descriptors are equal when all six values match. The hash code is built
 * from the same values, so the equality operators, Equals and GetHashCode agree. Clone goes
 * through the protected copy constructor to give a separate object. ToString and PrintMembers
 * render the values as text, and Deconstruct hands all six back.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ControlCenter.Services.Prompts
{
    /// <summary>
    /// Sealed, so every instance has the same runtime type, and the type check in Equals never
    /// tells two descriptors apart.
    /// </summary>
    public sealed class DeviceDescriptor : IEquatable<DeviceDescriptor>
    {
        private readonly string name;
        private readonly string description;
        /// <summary>
        /// Null means the value is unset; unlike the name and description, these four fields stay
        /// changeable after construction.
        /// </summary>
        private ushort? port;
        private uint? baudRate;
        private uint? timeoutMs;
        private uint? maxPacketSize;
        public DeviceDescriptor(string name, string description, ushort? port, uint? baudRate, uint? timeoutMs, uint? maxPacketSize)
        {
            this.name = name;
            this.description = description;
            this.port = port;
            this.baudRate = baudRate;
            this.timeoutMs = timeoutMs;
            this.maxPacketSize = maxPacketSize;
        }
        /// <summary>
        /// Copies every field one by one; the strings are immutable and the rest are value types,
        /// so the copy shares nothing the original can later change.
        /// </summary>
        protected DeviceDescriptor(DeviceDescriptor original)
        {
            name = original.name;
            description = original.description;
            port = original.port;
            baudRate = original.baudRate;
            timeoutMs = original.timeoutMs;
            maxPacketSize = original.maxPacketSize;
        }
        protected Type RuntimeType
        {
            get
            {
                return typeof(DeviceDescriptor);
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            // Runs only during construction or an object initializer, which is why it may assign
            // the readonly field.
            init
            {
                name = value;
            }
        }
        public string Description
        {
            get
            {
                return description;
            }
            init
            {
                description = value;
            }
        }
        public ushort? GetPort()
        {
            return port;
        }
        public void SetPort(ushort? value)
        {
            port = value;
        }
        public uint? GetBaudRate()
        {
            return baudRate;
        }
        public void SetBaudRate(uint? value)
        {
            baudRate = value;
        }
        public uint? GetTimeoutMs()
        {
            return timeoutMs;
        }
        public void SetTimeoutMs(uint? value)
        {
            timeoutMs = value;
        }
        public uint? GetMaxPacketSize()
        {
            return maxPacketSize;
        }
        public void SetMaxPacketSize(uint? value)
        {
            maxPacketSize = value;
        }
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            // Each line is a label followed by the value, or by a shared fallback text when the
            // value is null.
            _ = builder.AppendLine($"{StringLookup.Get(-611991194)}{Name ?? StringLookup.Get(-611991211)}");
            _ = builder.AppendLine($"{StringLookup.Get(-611991229)}{Description ?? StringLookup.Get(-611991211)}");
            _ = builder.AppendLine($"{StringLookup.Get(-611991241)}{GetPort()?.ToString() ?? StringLookup.Get(-611991211)}");
            _ = builder.AppendLine($"{StringLookup.Get(-611991270)}{GetBaudRate()?.ToString() ?? StringLookup.Get(-611991211)}");
            _ = builder.AppendLine($"{StringLookup.Get(-611991283)}{GetTimeoutMs()?.ToString() ?? StringLookup.Get(-611991211)}");
            _ = builder.AppendLine($"{StringLookup.Get(-611991301)}{GetMaxPacketSize()?.ToString() ?? StringLookup.Get(-611991211)}");
            return builder.ToString();
        }
        /// <summary>
        /// Unlike ToString, writes no fallback: a null Name or Description appends nothing, and an
        /// unset number's ToString gives an empty string; it always returns true.
        /// </summary>
        protected bool PrintMembers(StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append(StringLookup.Get(-611991317));
            builder.Append((object)Name);
            builder.Append(StringLookup.Get(-611991335));
            builder.Append((object)Description);
            builder.Append(StringLookup.Get(-611991346));
            builder.Append(GetPort().ToString());
            builder.Append(StringLookup.Get(-611991370));
            builder.Append(GetBaudRate().ToString());
            builder.Append(StringLookup.Get(-611991398));
            builder.Append(GetTimeoutMs().ToString());
            builder.Append(StringLookup.Get(-611991411));
            builder.Append(GetMaxPacketSize().ToString());
            return true;
        }
        public static bool operator !=(DeviceDescriptor left, DeviceDescriptor right)
        {
            return !(left == right);
        }
        public static bool operator ==(DeviceDescriptor left, DeviceDescriptor right)
        {
            // Two nulls give true through ReferenceEquals; a null left with a non-null right gives
            // false without calling Equals.
            return object.ReferenceEquals(left, right) || (left is not null && left.Equals(right));
        }
        public override int GetHashCode()
        {
            // Combines seven hashes by multiplying the running value by -1521134295 and adding the
            // next, in the same field order Equals compares, with a null string or unset number
            // adding 0. The four optional values feed the hash, so changing one through a setter
            // changes the hash; a descriptor should not be changed while it is a key in a
            // hash-based collection.
            return (((((EqualityComparer<Type>.Default.GetHashCode(RuntimeType) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(name)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(description)) * -1521134295 + EqualityComparer<ushort?>.Default.GetHashCode(port)) * -1521134295 + EqualityComparer<uint?>.Default.GetHashCode(baudRate)) * -1521134295 + EqualityComparer<uint?>.Default.GetHashCode(timeoutMs)) * -1521134295 + EqualityComparer<uint?>.Default.GetHashCode(maxPacketSize);
        }
        public override bool Equals(object obj)
        {
            // Any object that is not a DeviceDescriptor becomes null through the as cast and so
            // compares unequal.
            return Equals(obj as DeviceDescriptor);
        }
        public bool Equals(DeviceDescriptor other)
        {
            return object.ReferenceEquals(this, other) || (other is not null && RuntimeType == other.RuntimeType && EqualityComparer<string>.Default.Equals(name, other.name) && EqualityComparer<string>.Default.Equals(description, other.description) && EqualityComparer<ushort?>.Default.Equals(port, other.port) && EqualityComparer<uint?>.Default.Equals(baudRate, other.baudRate) && EqualityComparer<uint?>.Default.Equals(timeoutMs, other.timeoutMs) && EqualityComparer<uint?>.Default.Equals(maxPacketSize, other.maxPacketSize));
        }
        public DeviceDescriptor Clone()
        {
            return new DeviceDescriptor(this);
        }
        /// <summary>
        /// Lets callers write var (name, description, port, baud, timeout, size) = descriptor.
        /// </summary>
        public void Deconstruct(out string name, out string description, out ushort? port, out uint? baudRate, out uint? timeoutMs, out uint? maxPacketSize)
        {
            name = Name;
            description = Description;
            port = GetPort();
            baudRate = GetBaudRate();
            timeoutMs = GetTimeoutMs();
            maxPacketSize = GetMaxPacketSize();
        }
    }
}
