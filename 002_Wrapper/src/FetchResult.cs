using System.Net;

/// <summary>
/// The outcome of a lookup: the HTTP status, whether it succeeded, and the error's text when it did not.
/// </summary>
public sealed class FetchResult
{
    private bool _isSuccess;

    public HttpStatusCode StatusCode { get; private set; }

    public string ErrorMessage { get; private set; }

    public void SetStatusCode(HttpStatusCode statusCode) => StatusCode = statusCode;

    public void SetIsSuccess(bool isSuccess) => _isSuccess = isSuccess;

    public void SetErrorMessage(string errorMessage) => ErrorMessage = errorMessage;

    public bool IsSuccess() => _isSuccess;
}
