/// <summary>
/// Update registration details for the Word add-in.
/// </summary>
internal sealed class WordAddInRegistration : AddInRegistrationBase
{
    /// <inheritdoc />
    public override string GetProcessName() => StringLookup.Get(-611987731);

    /// <inheritdoc />
    public override string GetOfficeApplication() => StringLookup.Get(-611987749);

    /// <inheritdoc />
    public override string GetDisplayName() => UpdateLib.Constants.UpdateConstants.Word;

    /// <inheritdoc />
    public override string AssetName() => StringLookup.Get(-611987756);
}
