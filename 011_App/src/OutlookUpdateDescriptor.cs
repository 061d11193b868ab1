using UpdateLib.Constants;

/// <summary>
/// Process name, Office application and asset name come from StringLookup. The display name
/// comes from UpdateConstants.
/// </summary>
internal sealed class OutlookUpdateDescriptor : AddInRegistrationBase
{
	public override string GetProcessName()
	{
		return StringLookup.Get(-611987630);
	}

	public override string GetOfficeApplication()
	{
		return StringLookup.Get(-611987648);
	}

	public override string GetDisplayName()
	{
		return UpdateConstants.Outlook;
	}

	public override string AssetName()
	{
		return StringLookup.Get(-611987650);
	}
}
