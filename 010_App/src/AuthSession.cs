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
}
