/*
 * Plain holder for a token reply: three optional token strings, the raw reply text and an optional
 * expiry, each a property over its own field with no checks.
 */
using System;
using System.CodeDom.Compiler;

public sealed class TokenResponse
{
	private string? _accessToken;

	private string? _idToken;

	private string? _refreshToken;

	private string? _rawResponse;

	private DateTimeOffset? _expirationDateUtc;

	public string? AccessToken
	{
		get
		{
			return _accessToken;
		}
		set
		{
			_accessToken = value;
		}
	}

	public string? IdToken
	{
		get
		{
			return _idToken;
		}
		set
		{
			_idToken = value;
		}
	}

	public string? RefreshToken
	{
		get
		{
			return _refreshToken;
		}
		set
		{
			_refreshToken = value;
		}
	}

	public string? RawResponse
	{
		get
		{
			return _rawResponse;
		}
		set
		{
			_rawResponse = value;
		}
	}

	/// <summary>
	/// Stays null until set; the setter stores the value as given, without converting it to UTC.
	/// </summary>
	public DateTimeOffset? ExpirationDateUtc
	{
		get
		{
			return _expirationDateUtc;
		}
		set
		{
			_expirationDateUtc = value;
		}
	}
}
