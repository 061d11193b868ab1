/*
 * Holds an optional ID, access and refresh token, each read through its own getter; ToString
 * writes all three as name: value pairs, empty for null ones.
 */
using System.CodeDom.Compiler;

public sealed partial class ProfileSummary
{
	private string? _idToken;

	private string? _accessToken;

	private string? _refreshToken;

	public ProfileSummary()
	{
	}

	public string? GetIdToken() => _idToken;

	public string? GetAccessToken() => _accessToken;

	public string? GetRefreshToken() => _refreshToken;

	public override string ToString()
	{
		return $"{"AccessToken"}: {GetAccessToken()}, {"IdToken"}: {GetIdToken()}, {"RefreshToken"}: {GetRefreshToken()}, ";
	}
}
