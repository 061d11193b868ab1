/// <summary>
/// Plain data holder for the sign-in result of one provider. The DataAnnotations Key attribute
/// marks ProviderId as its key. It carries the auth, id and refresh tokens, their expiry, the raw
/// response text and a version Guid. Every property only gets and sets its backing field, with no
/// checks or conversions. A new instance holds the type defaults for all fields, so the strings
/// start as null until they are assigned.
/// </summary>
public class ProviderCredential
{
    private string providerId;

    private string authToken;

    private string idToken;

    private string refreshToken;

    private System.DateTimeOffset expirationDateUtc;

    private string rawResponse;

    private System.Guid dataVersion;

    public ProviderCredential()
    {
    }

    [System.ComponentModel.DataAnnotations.Key]
    public string ProviderId
    {
        get
        {
            return this.providerId;
        }
        set
        {
            this.providerId = value;
        }
    }

    public string AuthToken
    {
        get
        {
            return this.authToken;
        }
        set
        {
            this.authToken = value;
        }
    }

    public string IdToken
    {
        get
        {
            return this.idToken;
        }
        set
        {
            this.idToken = value;
        }
    }

    public string RefreshToken
    {
        get
        {
            return this.refreshToken;
        }
        set
        {
            this.refreshToken = value;
        }
    }

    public System.DateTimeOffset ExpirationDateUtc
    {
        get
        {
            return this.expirationDateUtc;
        }
        set
        {
            this.expirationDateUtc = value;
        }
    }

    public string RawResponse
    {
        get
        {
            return this.rawResponse;
        }
        set
        {
            this.rawResponse = value;
        }
    }

    public System.Guid DataVersion
    {
        get
        {
            return this.dataVersion;
        }
        set
        {
            this.dataVersion = value;
        }
    }
}
