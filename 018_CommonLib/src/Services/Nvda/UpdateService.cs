namespace CommonLib.Services.Nvda;

public static class UpdateService
{
    public static readonly string NvdaUpdateDir = Path.Combine(Path.GetTempPath(), "NvdaUpdate");
    public static readonly string NvdaUpdateLogFile = "NvdaUpdate.log";
}
