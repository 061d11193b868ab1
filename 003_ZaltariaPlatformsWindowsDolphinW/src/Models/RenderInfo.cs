/*
 * Pairs a name with a string value; both are set by the constructor and can be replaced later
 * through read-write properties, with no checks, so null or empty strings are kept as given.
 */
namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models
{
    public class RenderInfo
    {
        private string _name;

        private string _value;

        // constructor which takes in the parameters name and value
        public RenderInfo(string name, string value)
        {
            _name = name;
            _value = value;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
