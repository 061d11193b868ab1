/*
 * Turns versionable assets into UpdateInfo records for display, maps them by Id to their versions,
 * and logs them. ToAssetInfoWithVersions passes the installed version through ToVersionString,
 * while ToAssetInfo uses the asset's own version and leaves the status Unknown.
 */
using App.Menus;
using Zaltaria.NLogger;
using Builds = UpdateLib.Models.Builds;
using UpdateLib.Extensions;
using UpdateLib.Models.Builds;
using UpdateLib.Services.Interfaces;
using Version = System.Version;

internal static class BuildExtensions
{
	public static UpdateInfo ToAssetInfo(this IVersionableAsset asset, IUpdateService service)
	{
		return new(asset.Id, asset.GetDisplayName(), service.GetReleaseNotes(asset.Id) ?? string.Empty, asset.Version.ToString() ?? ResourceStrings.GetUnknown(), null, UpdateStatus.Unknown);
	}

	public static UpdateInfo ToAssetInfoWithVersions(this IVersionableAsset asset, IUpdateService service, Version? installedVersion, Version? selectedVersion)
	{
		// A non-null selectedVersion is both the target version and the sign that an update
		// exists; null gives UpToDate with no target.
		return new(asset.Id, asset.GetDisplayName(), service.GetReleaseNotes(asset.Id) ?? string.Empty, ToVersionString(installedVersion), (selectedVersion != null ? selectedVersion.ToString() : null), (selectedVersion != null) ? UpdateStatus.UpdateAvailable : UpdateStatus.UpToDate);
	}

	public static IDictionary<string, Version> ToVersionDictionary(this IEnumerable<IVersionableAsset> enumerable)
	{
		// Building the dictionary throws if two assets share an Id.
		return enumerable.ToDictionary(keySelector: static x => x.Id, elementSelector: static x => x.Version);
	}

	/// <summary>
	/// Converts the specified version to a string representation.
	/// </summary>
	/// <param name="version">The version to be converted to a string.</param>
	/// <returns>A string representation of the version. If the version is null or empty, returns "unknown".</returns>
	private static string ToVersionString(Version? version)
	{
		// Version(0,0) and Version(0,0,0,0) compare unequal, so both are checked; an installed
		// 0.0.0 matches neither and still prints as "0.0.0".
		if (version is null || version == new Version() || version == new Version(0, 0, 0, 0))
		{
			return ResourceStrings.GetUnknown();
		}

		return version.ToString();
	}

	public static void LogAssetVersions(this IEnumerable<IVersionableAsset>? availableUpdates)
	{
		// A null sequence logs nothing instead of throwing.
		if (availableUpdates == null) return;
		
		foreach (IVersionableAsset asset in availableUpdates)
			NLogger.Info($"Name: {asset.Id}, Version: {asset.Version}", nameof(LogAssetVersions), 43);
	}
}
