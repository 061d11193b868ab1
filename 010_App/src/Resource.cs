/// <summary>
/// The category menu's parameter for its provider: the one the provider screens pass.
/// </summary>
internal static class Resource
{
    public const string DDH01VictorBP01 = ParamConstants.Provider;
}
