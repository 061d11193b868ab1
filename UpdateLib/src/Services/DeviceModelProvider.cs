using STM32Communications.Extensions;
using STM32Communications.STM32.Interfaces;
using UpdateLib.Services.Interfaces;
using Zaltaria.NLogger;

namespace UpdateLib.Services
{
    /// <summary>
    /// The model the device reports: a model whose name says QWERTY has a QWERTY keyboard in place
    /// of braille keys. With no device, the model is unknown and not QWERTY.
    /// </summary>
    internal sealed class DeviceModelProvider : IDeviceModelProvider
    {
        private readonly ISTM32Manager _stm32Manager;

        public DeviceModelProvider(ISTM32Manager stm32Manager)
        {
            _stm32Manager = stm32Manager;
        }

        public bool IsQwertyModel { get; private set; }

        public async Task InitializeAsync()
        {
            string model = (await _stm32Manager.GetSTMVersionInfoAsync()).ToModelName();
            IsQwertyModel = model.Contains("QWERTY", StringComparison.OrdinalIgnoreCase);
            NLogger.Info($"Device model: {model}");
        }
    }
}
