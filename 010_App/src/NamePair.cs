/// <summary>
/// Holds a name and a value, set once by the constructor and read back through two getters.
/// </summary>
public class NamePair
{
    private string _name;
    private string _value;

    public NamePair(string name, string value)
    {
        _name = name;
        _value = value;
    }

    public string GetName() => _name;

    public string GetValue() => _value;
}
