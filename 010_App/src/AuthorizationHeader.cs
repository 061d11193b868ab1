/*
 * Builds a name pair whose value is the Base64 of the UTF-8 user name, a decoded separator and the
 * password.
 */
using System;
using System.Text;

public sealed class AuthorizationHeader : NamePair
{
    public AuthorizationHeader(string userName, string password)
        : base(Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Concat(userName, StringDecoder.Decode(21315531), password))), StringDecoder.Decode(21315571))
    {
    }
}
