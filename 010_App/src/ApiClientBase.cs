/*
 * Base for HTTP API clients: protected GET and POST helpers build a request, send it through a
 * client from the injected factory, and deserialize the JSON reply into a typed box only when the
 * call succeeded. Every send goes through one method that turns failure statuses, network errors
 * and other exceptions into a logged error result instead of throwing, so callers check IsOk
 * before reading the value. Query parameters are appended URL-encoded, and an optional name pair
 * becomes the Authorization header.
 */
using Zaltaria.NLogger;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using System;
using System.Collections.Specialized;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

internal abstract partial class ApiClientBase
{
	#region Constructors

	/// <summary>
	/// Each send asks the factory for a new client; no client is kept between calls.
	/// </summary>
	protected readonly IHttpClientFactory HttpClientFactory;

	protected ApiClientBase(IHttpClientFactory clientFactory)
	{
		HttpClientFactory = clientFactory;
	}

	#endregion

	#region Generic operator for Json deserialisation

	/// <summary>
	/// Only the GET path accepts extra headers. A reply body that fails to deserialize throws out
	/// of this method, because the conversion sits outside the send's try block.
	/// </summary>
	protected async Task<ReferenceBox<T0>> GetAsync<T0>(string url, NameValueCollection? queryStringParameters, NameValueCollection? httpHeaderCollection, NamePair request, CancellationToken cancellationToken = default(CancellationToken), JsonSerializerSettings? settings = null) where T0 : class
	{
		ReferenceBox<T0> result = new(await ProcessRequestAsync(url, queryStringParameters, httpHeaderCollection, request, cancellationToken));
		if (result.IsOk())
		{
			result.SetValue(Newtonsoft.Json.JsonConvert.DeserializeObject<T0>(result.Content() ?? string.Empty, settings));
		}
		return result;
	}

	/// <summary>
	/// The object is serialized with default Newtonsoft settings into UTF-8 application/json; the
	/// settings argument applies only to reading the reply.
	/// </summary>
	protected async Task<ReferenceBox<T0>> PostJsonAsync<T0>(string url, object jsonContent, NameValueCollection? queryStringParameters, NamePair request, CancellationToken cancellationToken = default(CancellationToken), JsonSerializerSettings? settings = null) where T0 : class
	{
		var result = new ReferenceBox<T0>(await ProcessRequestAsync(url, jsonContent, queryStringParameters, request, cancellationToken));
		if (result.IsOk())
		{
			result.SetValue(Newtonsoft.Json.JsonConvert.DeserializeObject<T0>(result.Content() ?? string.Empty, settings));
		}
		return result;
	}

	/// <summary>
	/// Caller-built content is posted as given, but the reply is still read as JSON.
	/// </summary>
	protected async Task<ReferenceBox<T0>> PostRawAsync<T0>(string url, HttpContent httpContent, NameValueCollection? queryStringParameters, NamePair request, CancellationToken cancellationToken = default(CancellationToken), JsonSerializerSettings? settings = null) where T0 : class
	{
		var result = new ReferenceBox<T0>(await ProcessRequestAsync(url, httpContent, queryStringParameters, request, cancellationToken));
		if (result.IsOk())
		{
			result.SetValue(Newtonsoft.Json.JsonConvert.DeserializeObject<T0>(result.Content() ?? string.Empty, settings));
		}
		return result;
	}

	#endregion

	#region Operators

	private async Task<ServiceErrorResponse> SendRequestAsync(HttpRequestMessage requestMessage, CancellationToken cancellationToken)
	{
		try
		{
			// Asking for identity encoding keeps the reply uncompressed, so its body can be read
			// directly as text.
			requestMessage.Headers.Add(Constants.HEADER_ACCEPT_ENCODING, Constants.HEADER_VALUE_IDENTITY);

			var response = await HttpClientFactory.CreateClient().SendAsync(requestMessage, cancellationToken).ConfigureAwait(false);
			// A non-success status throws here, so the HTTP catch below reports the real status
			// code and SetIsOk is only reached on success.
			response.EnsureSuccessStatusCode();

			var result = new ServiceErrorResponse();
			result.SetContent(await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false));
			result.SetIsOk(response.IsSuccessStatusCode);
			return result;
		}
		catch (HttpRequestException exception)
		{
			NLogger.Error(exception.Message, exception);
			var result = new ServiceErrorResponse();
			// A failure with no response, such as a refused connection, carries no status code and
			// is reported as 500.
			result.SetErrorCode(exception.StatusCode ?? HttpStatusCode.InternalServerError);
			result.SetExtendedErrorMessage(exception.Message);
			return result;
		}
		catch (Exception exception)
		{
			// Anything else, including cancellation through the token, also becomes a 500 result
			// rather than an exception.
			NLogger.Error(exception.Message, exception);
			var result = new ServiceErrorResponse();
			result.SetErrorCode(HttpStatusCode.InternalServerError);
			result.SetExtendedErrorMessage(exception.Message);
			return result;
		}
	}

	#endregion

	#region Requests

	private Task<ServiceErrorResponse> ProcessRequestAsync(string url, NameValueCollection? queryStringParameters, NameValueCollection? httpHeaderCollection, NamePair request, CancellationToken cancellationToken)
	{
		HttpRequestMessage requestMessage = CreateRequest(HttpMethod.Get, url, queryStringParameters, request);
		if (httpHeaderCollection != null)
		{
			foreach (string name in httpHeaderCollection.AllKeys)
			{
				// For a key added more than once, the collection's indexer returns the values
				// joined by commas, so they go out as one header value.
				requestMessage.Headers.TryAddWithoutValidation(name, httpHeaderCollection[name]);
			}
		}
		return SendRequestAsync(requestMessage, cancellationToken);
	}

	private Task<ServiceErrorResponse> ProcessRequestAsync(string url, object jsonContent, NameValueCollection? queryStringParameters, NamePair request, CancellationToken cancellationToken)
	{
		return ProcessRequestAsync(url, new StringContent(JsonConvert.SerializeObject(jsonContent), System.Text.Encoding.UTF8, "application/json"), queryStringParameters, request, cancellationToken);
	}

	private Task<ServiceErrorResponse> ProcessRequestAsync(string url, HttpContent httpContent, NameValueCollection? queryStringParameters, NamePair request, CancellationToken cancellationToken)
	{
		HttpRequestMessage requestMessage = CreateRequest(HttpMethod.Post, url, queryStringParameters, request);
		requestMessage.Content = httpContent;
		return SendRequestAsync(requestMessage, cancellationToken);
	}

	/// <summary>
	/// The query parameters are URL-encoded onto the address; the name pair, when given, is the
	/// authorization header.
	/// </summary>
	private static HttpRequestMessage CreateRequest(HttpMethod method, string url, NameValueCollection? queryStringParameters, NamePair? request)
	{
		if (queryStringParameters != null && queryStringParameters.Count > 0)
		{
			// A collection from ParseQueryString URL-encodes its names and values in ToString,
			// which a plain NameValueCollection would not.
			NameValueCollection query = System.Web.HttpUtility.ParseQueryString(string.Empty);
			query.Add(queryStringParameters);
			// Example: "/items?x=1" with a=b and c=d becomes "/items?x=1&a=b&c=d"; a URL without
			// "?" gets "?" as the separator instead.
			url = string.Concat(url, url.Contains('?') ? "&" : "?", query.ToString());
		}
		HttpRequestMessage requestMessage = new(method, url);
		if (request != null)
		{
			// The pair's value becomes the scheme and its name the parameter, so name "abc" with
			// value "Bearer" sends "Bearer abc".
			requestMessage.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue(request.GetValue(), request.GetName());
		}
		return requestMessage;
	}

	#endregion
}
