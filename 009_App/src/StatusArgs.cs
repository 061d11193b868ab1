using STM32Communications.HidInterface.Enums;

/// <summary>
/// EventArgs describing a status or an error of a BLE connection
/// </summary>
public sealed class StatusArgs : EventArgs
{
    private readonly string? message;
    private readonly NRFBleConnCommands? command;
    private readonly BleConnError? error;
    private readonly int? code;

    /// <summary>
    /// Initializes a new instance of the <see cref="StatusArgs"/> class with a message
    /// </summary>
    /// <param name="message">Status message</param>
    public StatusArgs(string message)
    {
        // Command, error and code stay null for a message-only status.
        this.message = message;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="StatusArgs"/> class with a command outcome
    /// </summary>
    /// <param name="command">Command the status refers to</param>
    /// <param name="error">Outcome of the command</param>
    /// <param name="code">Additional status code</param>
    public StatusArgs(NRFBleConnCommands command, BleConnError error, int code)
    {
        // Message stays null here, so a status carries either a text or a command outcome, never
        // both.
        this.command = command;
        this.error = error;
        this.code = code;
    }
}
