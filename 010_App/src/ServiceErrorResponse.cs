using System.Net;

/// <summary>
/// Holds a service call's message, HTTP status, optional details and success flag.
/// </summary>
public class ServiceErrorResponse
{
	private string _errorMessage;

	private HttpStatusCode _statusCode;

	private string? _errorDetails;

	private bool _isSuccess;

	public ServiceErrorResponse()
	{
	}
}
