/// <summary>
/// Update registration details for the Word add-in.
/// </summary>
internal sealed class WordAddInRegistration : AddInRegistrationBase
{
    /// <inheritdoc />
    public override string GetVersion() => StringLookup.Get(-611987731);

    /// <inheritdoc />
    public override string GetChannel() => StringLookup.Get(-611987749);

    /// <inheritdoc />
    public override string GetUrl() => UpdateLib.Constants.UpdateConstants.Word;

    /// <inheritdoc />
    public override string AssetName() => StringLookup.Get(-611987756);
}
