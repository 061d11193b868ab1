/// <summary>
/// Holds state, tokens, id and name for one session; id and name start empty.
/// </summary>
public sealed class AuthSession
{
	private ContentState _state;
	private AuthenticationTokens _tokens;
	private string _id = string.Empty;
	private string _name = string.Empty;

	public AuthSession()
	{
	}

	/// <summary>
	/// The tokens a sign-in brought back; null when it brought none.
	/// </summary>
	public AuthenticationTokens Tokens
	{
		get => _tokens;
		set => _tokens = value;
	}

	/// <summary>
	/// A session of no sign-in: state None, no tokens.
	/// </summary>
	public static AuthSession CreateEmpty() => new AuthSession();

	public ContentState GetState() => _state;

	public void Update(ContentState state) => _state = state;

	/// <summary>
	/// The key the provider answered with (its access token or cookie); the bookshelf signs in
	/// with it as the password.
	/// </summary>
	public void Update(string key) => _id = key;

	public string GetPassword() => _id;

	public void SetProvider(string name) => _name = name;

	public string GetUserName() => _name;
}
