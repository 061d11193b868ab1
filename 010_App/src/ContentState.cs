/// <summary>
/// Outcome of a provider sign-in. The sign-in sets Succeeded or Failed; its callers read the same
/// values as Ok and Authenticated, or Error.
/// </summary>
public enum ContentState
{
    None,
    Succeeded,
    Failed,
    Cancel,
    Ok = Succeeded,
    Authenticated = Succeeded,
    Error = Failed
}
