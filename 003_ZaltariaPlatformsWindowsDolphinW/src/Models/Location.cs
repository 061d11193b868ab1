/*
 * Describes one source for content: its type, URL, local availability and size.
 */
namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models {
    public class Location {
        public Location(string contentType, string url, bool availableLocally, uint size) {
            ContentType = contentType;
            Url = url;
            AvailableLocally = availableLocally;
            Size = size;
        }
        public string ContentType { get; set; }
        public string Url { get; set; }
        public bool AvailableLocally { get; set; }
        public uint Size { get; set; }
        public override string ToString() {
            // Starts with a newline and puts each property on its own line.
            return $"\nContentType: {ContentType}\nUrl: {Url}\nAvailableLocally: {AvailableLocally}\nSize: {Size}";
        }
    }
}
