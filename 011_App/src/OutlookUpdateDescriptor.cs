using UpdateLib.Constants;

/// <summary>
/// Version, channel and asset name come from StringLookup. The URL comes from UpdateConstants.
/// </summary>
internal sealed class OutlookUpdateDescriptor : AddInRegistrationBase
{
	public override string GetVersion()
	{
		return StringLookup.Get(-611987630);
	}

	public override string GetChannel()
	{
		return StringLookup.Get(-611987648);
	}

	public override string GetUrl()
	{
		return UpdateConstants.Outlook;
	}

	public override string AssetName()
	{
		return StringLookup.Get(-611987650);
	}
}
