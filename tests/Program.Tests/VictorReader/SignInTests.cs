extern alias VictorReader;

using System.Collections.Specialized;
using System.Net;
using System.Text;
using Microsoft.Extensions.DependencyInjection;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Exceptions;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Helpers;

using ApiClientBase = VictorReader::ApiClientBase;
using AuthenticationService = VictorReader::AuthenticationService;
using AuthorizationHeader = VictorReader::AuthorizationHeader;
using AuthSession = VictorReader::AuthSession;
using BookOpenOptions = VictorReader::BookOpenOptions;
using BookshelfClient = VictorReader::BookshelfClient;
using Constants = VictorReader::Constants;
using ContentState = VictorReader::ContentState;
using IBookInfoSource = VictorReader::IBookInfoSource;
using IContentService = VictorReader::IContentService;
using NamePair = VictorReader::NamePair;
using ReferenceBox = VictorReader::ReferenceBox<System.Collections.Generic.Dictionary<string, string>>;
using ServiceRegistration = VictorReader::ServiceRegistration;
using ReaderStringDecoder = VictorReader::StringDecoder;

namespace Program.Tests.VictorReader;

// The bookshelf reads DolphinSdk.Name, which every test on it sets: these run beside no other.
[Collection(nameof(ReaderTests))]
public sealed class SignInTests
{
    private sealed class Reply(HttpStatusCode status, string body) : HttpMessageHandler, IHttpClientFactory
    {
        public HttpRequestMessage Request { get; private set; }

        public string Form { get; private set; }

        public HttpClient CreateClient(string name) => new(this, false);

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Request = request;
            Form = request.Content == null ? null : await request.Content.ReadAsStringAsync(cancellationToken);
            return new HttpResponseMessage(status) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
        }
    }

    private sealed class Client(IHttpClientFactory factory) : ApiClientBase(factory)
    {
        public Task<ReferenceBox> Get(string url, NameValueCollection query, NamePair request) => GetAsync<Dictionary<string, string>>(url, query, null, request);
    }

    // A provider whose book info source names nothing, so every field comes from its render infos.
    private sealed class NoInfo : IBookInfoSource
    {
        public string GetTitle() => null;
        public string GetAuthor() => null;
        public string GetPublisher() => null;
        public string GetLanguage() => null;
        public string GetIsbn() => null;
        public string GetIdentifier() => null;
        public string GetFilePath() => null;
        public string GetFormat() => null;
        public string GetDescription() => null;
        public string GetMediaType() => null;
    }

    [Fact]
    public async Task ARequestCarriesItsQueryAndHeadersAndAFailureComesBackAsAnErrorResponse()
    {
        var ok = new Reply(HttpStatusCode.OK, "{\"name\":\"value\"}");
        var reply = await new Client(ok).Get("http://localhost/items", new NameValueCollection { ["q"] = "a b" }, new AuthorizationHeader("user", "secret"));

        Assert.True(reply.IsOk());
        Assert.Equal("value", reply.GetValue()["name"]);
        Assert.Equal("http://localhost/items?q=a+b", ok.Request.RequestUri.ToString());
        Assert.Equal("identity", Assert.Single(ok.Request.Headers.GetValues(Constants.HEADER_ACCEPT_ENCODING)));
        Assert.Equal(Convert.ToBase64String(Encoding.UTF8.GetBytes("user" + ReaderStringDecoder.Decode(21315531) + "secret")), ok.Request.Headers.Authorization.Parameter);

        var failure = await new Client(new Reply(HttpStatusCode.NotFound, "missing")).Get("http://localhost/items", null, null);
        Assert.False(failure.IsOk());
        Assert.Equal(HttpStatusCode.NotFound, failure.ErrorCode());
        Assert.False(string.IsNullOrEmpty(failure.ExtendedErrorMessage()));
        Assert.Null(failure.GetValue());
    }

    [Fact]
    public async Task ARefreshedSignInReadsTheTokenReplyAndSignsInWithItsAccessToken()
    {
        var options = new BookOpenOptions("provider", [], new NoInfo()) { TokenURL = "http://localhost/token" };
        var tokens = new Reply(HttpStatusCode.OK, "{\"<AccessToken key>\":\"access\",\"<RefreshToken key>\":\"refresh-2\"}");

        AuthSession session = await new AuthenticationService(tokens).RefreshSignInAsync(options, "refresh-1");

        Assert.Equal("grant_type=refresh_token&refresh_token=refresh-1", tokens.Form);
        Assert.Equal(ContentState.Authenticated, session.GetState());
        Assert.Equal("access", session.GetPassword());
        Assert.Equal(("access", "", "refresh-2"), (session.Tokens.AccessToken, session.Tokens.IdToken, session.Tokens.RefreshToken));
        Assert.Contains("refresh-2", session.Tokens.RawResponse);

        AuthSession refused = await new AuthenticationService(new Reply(HttpStatusCode.Unauthorized, "{}")).RefreshSignInAsync(options, "refresh-1");
        Assert.Equal(ContentState.Failed, refused.GetState());
        Assert.Null(refused.Tokens.AccessToken);
    }

    [Fact]
    public async Task TheRegisteredContentServiceFailsToSignInWhereTheBookshelfCannotReachTheProvider()
    {
        DolphinSdk.Name = "Tests-" + Guid.NewGuid().ToString("N");
        var services = new ServiceCollection();
        ServiceRegistration.AddReaderServices(services);
        using ServiceProvider provider = services.BuildServiceProvider();
        try
        {
            var content = provider.GetRequiredService<IContentService>();
            Assert.IsType<BookshelfClient>(content);
            // The stand-in lists no provider, so the provider screens list none.
            Assert.Empty(content.GetContentProviders());
            Assert.Empty(content.GetProviders());

            await Assert.ThrowsAsync<DolphinLoginFailedException>(() => content.LoginAsync("provider", "user", "password", false).WaitAsync(TimeSpan.FromSeconds(10)));
            // The providers' own sign-in settings are not in the repository, so a web sign-in gives no session.
            var oauth = new ContentProvider("provider", "Provider", true, LoginStatus.NODATA, string.Empty, [], 0);
            Assert.Equal(ContentState.None, await content.GetProviderStateAsync(oauth));
        }
        finally
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), DolphinSdk.Name);
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }
    }
}
