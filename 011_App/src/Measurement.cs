/*
 * Holds a height reading and a device number, and builds a text description with one line per
 * value, where the device line is optional.
 */
using System.Text;

public sealed record Measurement(double Height, int DeviceID)
{
    public double Height { get; set; } = Height;
    public int DeviceID { get; set; } = DeviceID;

    public string Describe(bool includeDeviceId)
    {
        var builder = new StringBuilder();
        // The height's format string and the text around each value all come from StringLookup.Get
        // with numeric keys.
        builder.AppendLine($"{StringLookup.Get(-611987770)}{Height.ToString(StringLookup.Get(-611987797))}{StringLookup.Get(-611987804)}");
        if (includeDeviceId)
        {
            builder.AppendLine($"{StringLookup.Get(-611987810)}{DeviceID}{StringLookup.Get(-611987839)}");
        }
        return builder.ToString();
    }
}
