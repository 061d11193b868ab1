using STM32Communications.Models.Versions;

namespace STM32Communications.STM32.Interfaces
{
    /// <summary>
    /// The device API the programs use (STM32Interface).
    /// </summary>
    public interface ISTM32Manager
    {
        Task UpdateSTMBraille2QwertyAsync(byte[] brailleTableCompressedBytes, byte[] fnBrailleTablecompressedBytes);

        Task<VersionInfoModel?> GetSTMVersionInfoAsync();

        Task<VersionInfoModel?> GetNRFVersionInfoAsync();

        Task<string?> GetStmSerialNumberInfoAsync();

        Task<bool?> GetModifierKeysStatusAsync();

        Task SetModifierKeysAsync(bool enable);

        Task SendShutdownSystemEventAsync();

        Task SendRestartSystemEventAsync();

        Task SendLogoutSystemEventAsync();

        Task SendLockSystemEventAsync();

        Task SendUnknownSystemEventAsync();
    }
}
