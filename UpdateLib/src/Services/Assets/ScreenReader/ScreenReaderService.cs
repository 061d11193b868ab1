using System.Diagnostics;
using CommonLib.Services.Processes.Interfaces;
using UpdateLib.Services.Assets.ScreenReader.Interfaces;
using Zaltaria.NLogger;

namespace UpdateLib.Services.Assets.ScreenReader
{
    /// <summary>
    /// NVDA as installed in its own folder under the 32-bit program files.
    /// </summary>
    internal sealed class ScreenReaderService : IScreenReaderService
    {
        private const string ProcessName = "nvda";

        private readonly IProcessService _processService;

        public ScreenReaderService(IProcessService processService)
        {
            _processService = processService;
        }

        public bool IsNvdaRunning() => Process.GetProcessesByName(ProcessName).Length > 0;

        public void StartNvda()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "NVDA", "nvda.exe");
            if (!File.Exists(path))
            {
                NLogger.Warn($"NVDA is not installed at {path}");
                return;
            }
            _processService.StartProcess(path).Dispose();
        }

        public async Task<bool> StopNvdaAsync(CancellationToken cancellationToken = default)
        {
            try
            {
                foreach (Process process in Process.GetProcessesByName(ProcessName))
                {
                    using (process)
                    {
                        process.Kill();
                        await process.WaitForExitAsync(cancellationToken);
                    }
                }
                return !IsNvdaRunning();
            }
            catch (Exception ex)
            {
                NLogger.Error("NVDA was not stopped", ex);
                return false;
            }
        }
    }
}
