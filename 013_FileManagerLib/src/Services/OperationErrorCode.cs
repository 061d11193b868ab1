namespace FileManagerLib.Services;

/// <summary>
/// Win32 error codes the file operations check for.
/// </summary>
internal enum OperationErrorCode
{
    ERROR_REQUEST_ABORTED = 1235,
}
