/*
 * Carries a numeric code, a source and a message as event data; the code is read back through
 * GetPosition.
 */
using System;

public sealed class NotificationEventArgs : EventArgs
{
	private readonly int _code;
	private readonly string _source;
	private readonly string _message;

	public NotificationEventArgs(int code, string source, string message)
	{
		_code = code;
		_source = source;
		_message = message;
	}

	public int GetPosition() => _code;

	public string GetMessage() => _message;
}
