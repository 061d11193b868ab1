/*
 * Mutable record of a service reply: message text, HTTP status, optional details and a success
 * flag, where several members read or write the same field under different names.
 */
using System.Net;

public class ServiceErrorResponse
{
	private string _errorMessage;

	private HttpStatusCode _statusCode;

	private string? _errorDetails;

	private bool _isSuccess;

	public ServiceErrorResponse()
	{
	}

	public string Content() => _errorMessage;

	public void SetContent(string content) => _errorMessage = content;

	public void SetErrorCode(HttpStatusCode statusCode) => _statusCode = statusCode;

	public void SetExtendedErrorMessage(string message) => _errorDetails = message;

	/// <summary>
	/// Whether the reply was a success; SetIsOk(bool) records it.
	/// </summary>
	public bool IsOk() => _isSuccess;

	public void SetIsOk(bool isSuccess) => _isSuccess = isSuccess;

	public HttpStatusCode ErrorCode() => _statusCode;

	/// <summary>
	/// qk() reads the same field as Content(), and the qk overloads write the message, status or
	/// flag according to the argument type.
	/// </summary>
	public string qk() => _errorMessage;

	public void qk(string message) => _errorMessage = message;

	public void qk(HttpStatusCode statusCode) => _statusCode = statusCode;

	public string? ExtendedErrorMessage() => _errorDetails;

	public void ql(string? details) => _errorDetails = details;

	/// <summary>
	/// cro() returns the same flag as IsOk().
	/// </summary>
	public bool cro() => _isSuccess;

	public void qk(bool isSuccess) => _isSuccess = isSuccess;
}
