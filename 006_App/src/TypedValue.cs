/// <summary>
/// Pairs a value of any type with a free-form type name; neither property checks that the two
/// agree.
/// </summary>
public sealed class TypedValue
{
    private string _type;
    private object _value;

    public string Type
    {
        get { return _type; }
        set { _type = value; }
    }

    public object Value
    {
        get { return _value; }
        set { _value = value; }
    }
}
