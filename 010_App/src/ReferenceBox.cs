/// <summary>
/// Copies fields from the given response. The value stays null until SetValue runs.
/// </summary>
public sealed class ReferenceBox<T> : ServiceErrorResponse where T : class
{
    private T _value;

    public ReferenceBox(ServiceErrorResponse response)
    {
        qk(response.qk());
        qk(response.crn());
        ql(response.ql());
        qk(response.cro());
    }

    public T GetValue()
    {
        return _value;
    }

    public void SetValue(T value)
    {
        _value = value;
    }
}
