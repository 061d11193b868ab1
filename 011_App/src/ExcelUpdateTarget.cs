using UpdateLib.Constants;

internal sealed class ExcelUpdateTarget : AddInRegistrationBase
{

	public override string GetProcessName() =>
		StringLookup.Get(-611987591);

	public override string GetOfficeApplication() =>
		StringLookup.Get(-611987595);

	/// <summary>
	/// Unlike the other members, the display name comes from a shared constant.
	/// </summary>
	public override string GetDisplayName() => UpdateConstants.Excel;

	public override string AssetName() =>
		StringLookup.Get(-611987615);

}
