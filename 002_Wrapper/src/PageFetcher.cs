/*
 * Checks whether a URL answers an HTTP GET with a success status and reports the outcome as a
 * FetchResult instead of throwing. Each failure is caught and turned into a status code and error
 * message.
 */
using System.Net;

internal sealed class PageFetcher : ILookupService
{
    protected readonly IHttpClientFactory httpClientFactory;

    public PageFetcher(IHttpClientFactory httpClientFactory)
    {
        this.httpClientFactory = httpClientFactory;
    }

    public async Task<FetchResult> LookupAsync(string url, CancellationToken cancellationToken = default)
    {
        try
        {
            var client = httpClientFactory.CreateClient();
            // ResponseHeadersRead completes once headers arrive, so the body is not buffered; the
            // using disposes the response.
            using var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancellationToken);

            // A non-success status throws HttpRequestException here, so IsSuccess is set only on
            // success.
            response.EnsureSuccessStatusCode();

            var result = new FetchResult();
            result.SetStatusCode(response.StatusCode);
            result.SetIsSuccess(response.IsSuccessStatusCode);

            return result;
        }
        catch (HttpRequestException hre)
        {
            var result = new FetchResult();
            // StatusCode is null when no response was received, such as a connection failure; 500
            // is reported instead.
            result.SetStatusCode(hre.StatusCode ?? HttpStatusCode.InternalServerError);
            result.SetErrorMessage(hre.Message);

            return result;
        }
        catch (Exception ex)
        {
            // Any other exception, including cancellation, is also reported as 500 with its
            // message.
            var result = new FetchResult();
            result.SetErrorMessage(ex.Message);
            result.SetStatusCode(HttpStatusCode.InternalServerError);

            return result;
        }
    }
}
