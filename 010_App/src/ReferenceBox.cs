/// <summary>
/// Copies content, error code, extended message and success flag from a service response, and adds
/// a settable reference value that stays null until SetValue is called.
/// </summary>
public sealed class ReferenceBox<T> : ServiceErrorResponse where T : class
{
    private T _value;

    public ReferenceBox(ServiceErrorResponse response)
    {
        SetContent(response.Content());
        SetErrorCode(response.ErrorCode());
        SetExtendedErrorMessage(response.ExtendedErrorMessage());
        SetIsOk(response.IsOk());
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
