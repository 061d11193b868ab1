using System;
using System.Text;

using Zaltaria.NLogger;

using HidSharp;
using HidSharp.Reports;
using HidSharp.Reports.Input;

namespace STM32Communications.HidInterface
{
    /// <summary>
    /// Class for interfacing with the NRF chip. Mainly used for debugging output at the moment.
    /// </summary>
    public class HidNRFDebug : AbstractHidInterface
    {
        /// <summary>
        /// Creates a new HID device interface for interfacing with the NRF chip.
        /// </summary>
        public HidNRFDebug(HidDevice device) : base(device, 11)
        {
            this.GetRawReportDescriptor();
        }

        /// <summary>
        /// Runs from the base constructor, before this class's constructor body, so it must not
        /// rely on anything set there.
        /// </summary>
        public override void ConnectHid()
        {
            base.ConnectHid();

            // Create receiver for device. The HidSharp library uses this receiver to parse data received from the HID-device
            ReportDescriptor reportDescriptor = _device.GetReportDescriptor();

            // Sized to the largest input report so any report fits. It is reused for every read,
            // so each report is handled before the next overwrite.
            byte[] inputReportBuffer = new byte[_device.GetMaxInputReportLength()];
            HidDeviceInputReceiver receiver = reportDescriptor.CreateHidDeviceInputReceiver();

            // Receiver will use HID-stream
            receiver.Start(_stream);
            receiver.Received += delegate (object? sender, EventArgs args)
            {
                Report? report;

                // One Received event can cover several queued reports, so this drains them all.
                while (receiver.TryRead(inputReportBuffer, 0, out report))
                {
                    this.HandleInputReport(inputReportBuffer);
                }
            };
        }

        public override void HandleInputReport(byte[] inputReportBuffer)
        {
            // Byte 0 is the report ID, byte 1 the text length and the text starts at byte 2. For
            // example, [id, 3, 'a', 'b', 'c'] logs "abc".
            int len = inputReportBuffer[1];
            NLogger.Info(Encoding.UTF8.GetString(inputReportBuffer, 2, len), "NRF-> HID:");
        }

        public override void HandleOutputReport()
        {
            NLogger.Debug("Not implemented", "NRF-> HID:");
        }
    }
}
