/*
 * Stores one name and value pair of metadata, as kept in a magazine's MetaNvpList.
 */
using System.Diagnostics.CodeAnalysis;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models
{
    [ExcludeFromCodeCoverage]
    public class MetaNvp
    {
        public MetaNvp(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// Only formatting is overridden here, so equality between instances stays reference based.
        /// </summary>
        public override string ToString() => $"[Name: {Name}, Value: {Value}";
    }
}
