/*
 * Base for one HID device channel: the constructor stores the device and report ID, then opens a
 * stream that subclasses use through _stream while overriding how input and output reports are
 * handled.
 */
using Zaltaria.NLogger;

using HidSharp;

namespace STM32Communications.HidInterface
{
    public abstract class AbstractHidInterface
    {
        protected readonly HidDevice _device;
        protected HidStream? _stream;

        public AbstractHidInterface(HidDevice device, byte reportID)
        {
            this._device = device;
            this._reportID = reportID;
            // ConnectHid is virtual, so a subclass override runs here, before the subclass
            // constructor body.
            this.ConnectHid();
        }

        public byte _reportID { get; }

        public virtual void ConnectHid()
        {
            // A failed open is only logged; construction still completes.
            if (!_device.TryOpen(out this._stream))
            {
                NLogger.Error("Couldn't open HID stream for " + this.GetType(), null, $"{this.GetType()} Error");
            }
        }

        public void GetRawReportDescriptor()
        {
            this._device.GetRawReportDescriptor();
        }

        public abstract void HandleInputReport(byte[] inputReportBuffer);

        public abstract void HandleOutputReport();
    }
}
