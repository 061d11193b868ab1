/// <summary>
/// Sends a string message together with the given AuthenticationTokens.
/// </summary>
public interface IMessageSender
{
    void SendMessage(string message, AuthenticationTokens tokens);
}
