/*
 * Reads a token response from JSON, taking three token fields by key and keeping the whole object
 * as text; writing is not supported.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public sealed class TokenResponseConverter : JsonConverter<TokenResponse>
{
	public TokenResponseConverter()
	{
	}

	public override TokenResponse ReadJson(JsonReader reader, Type objectType, TokenResponse? existingValue, bool hasExistingValue, JsonSerializer serializer)
	{
		JObject json = JObject.Load(reader);
		// A missing key leaves that token empty rather than null; RawResponse is the loaded object
		// re-serialized, so its formatting can differ from the input.
		return new TokenResponse
		{
			IdToken = json["<IdToken key>"]?.ToString() ?? string.Empty,
			AccessToken = json["<AccessToken key>"]?.ToString() ?? string.Empty,
			RefreshToken = json["<RefreshToken key>"]?.ToString() ?? string.Empty,
			RawResponse = json.ToString()
		};
	}

	public override void WriteJson(JsonWriter writer, TokenResponse? value, JsonSerializer serializer)
	{
		// Serializing a TokenResponse with this converter registered therefore fails.
		throw new NotSupportedException();
	}
}
