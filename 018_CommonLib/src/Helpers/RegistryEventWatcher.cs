/*
 * Watches one registry value on a background task and raises ValueChanged when it becomes a new
 * non-null value. The constructor records the current value and starts the loop. Each pass arms a
 * one-shot change notification on the key, waits for either that signal or cancellation, and
 * rereads the value. Dispose cancels the loop and disposes the key, so the watcher owns the key
 * passed in.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CommonLib.Utils;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;

namespace CommonLib.Helpers
{
    public class RegistryEventWatcher : IDisposable
    {
        private readonly RegistryKey _key;
        private readonly string _valueName;
        private readonly CancellationTokenSource _token;
        private Action<object>? _valueChanged;
        public object? LastValue { get; private set; }

        public RegistryEventWatcher(RegistryKey key, string valueName)
        {
            _key = key;
            _valueName = valueName;
            LastValue = _key.GetValue(_valueName);
            _token = new CancellationTokenSource();
            Task.Run(WatchValueChanges, _token.Token);
        }
        private void WatchValueChanges()
        {
            using var resetEvent = new EventWaitHandle(false, EventResetMode.AutoReset);
            using var safeWaitHandle = resetEvent.SafeWaitHandle;

            while (!_token.IsCancellationRequested)
            {
                // The notification fires once per call for a value change anywhere in this key,
                // not its subkeys, so it is re-armed every pass and the value is compared before
                // raising.
                WindowsApi.RegNotifyChangeKeyValue(_key.Handle, false, WindowsApi.RegistryNotify.RegNotifyChangeLastSet, safeWaitHandle, true);
                var exitSignal = WaitHandle.WaitAny([resetEvent, _token.Token.WaitHandle]);
                // Index 1 is the cancellation handle, so a Dispose during the wait ends the loop.
                if (exitSignal == 1)
                {
                    break;
                }
                var value = _key.GetValue(_valueName);
                if (value != null && !value.Equals(LastValue))
                {
                    LastValue = value;
                    _valueChanged?.Invoke(LastValue);
                }
            }
        }

        public event Action<object>? ValueChanged
        {
            add => _valueChanged += value;
            remove => _valueChanged -= value;
        }

        public void Dispose()
        {
            _token.Cancel();
            _valueChanged = null;
            _key.Dispose();
            _token.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
