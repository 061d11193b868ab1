using UpdateLib.Constants;

internal sealed class ExcelUpdateTarget : AddInRegistrationBase
{

	public override string GetVersion() =>
		StringLookup.Get(-611987591);

	public override string GetChannel() =>
		StringLookup.Get(-611987595);

	/// <summary>
	/// Unlike the other members, the URL comes from a shared constant.
	/// </summary>
	public override string GetUrl() => UpdateConstants.Excel;

	public override string AssetName() =>
		StringLookup.Get(-611987615);

}
