/*
 * Holds one named parameter value of a message together with a flag telling whether it is
 * selected; all three members stay settable after construction.
 */
using System.Diagnostics.CodeAnalysis;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models
{
    [ExcludeFromCodeCoverage]
    public class MessageParam
    {
        public MessageParam(string name, string value, bool selected)
        {
            Name = name;
            Value = value;
            Selected = selected;
        }

        public string Name { get; set; }

        public string Value { get; set; }

        public bool Selected { get; set; }
    }
}
