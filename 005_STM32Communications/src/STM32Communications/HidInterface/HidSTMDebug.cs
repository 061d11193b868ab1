/*
 * Turns input reports from an STM32 HID debug interface into log lines. The constructor hands the
 * device to the base class along with 10 and reads the raw report descriptor. After the base
 * connection, ConnectHid starts a receiver built from the report descriptor on _stream.
 * HandleInputReport then parses each arriving report as a length-prefixed STMDebug protobuf and
 * logs its Message bytes as UTF-8 text.
 */
using System;
using HidSharp;
using HidSharp.Reports.Input;
using Zaltaria.NLogger;
using System.Text;

namespace STM32Communications.HidInterface
{
    public class HidSTMDebug : AbstractHidInterface
    {
        public HidSTMDebug(HidDevice device) : base(device, 10)
        {
            GetRawReportDescriptor();
        }

        public override void ConnectHid()
        {
            base.ConnectHid();

            var reportDescriptor = _device.GetReportDescriptor();
            byte[] inputReportBuffer = new byte[_device.GetMaxInputReportLength()];
            HidDeviceInputReceiver inputReceiver = reportDescriptor.CreateHidDeviceInputReceiver();
            inputReceiver.Start(_stream);

            // One buffer is shared by every read, so each TryRead overwrites the previous report.
            // The loop drains all queued reports per event, and HandleInputReport must be done
            // with the bytes before the next read.
            inputReceiver.Received += (sender, _) =>
            {
                while (inputReceiver.TryRead(inputReportBuffer, 0, out HidSharp.Reports.Report report))
                {
                    HandleInputReport(inputReportBuffer);
                }
            };
        }

        public override void HandleInputReport(byte[] inputReportBuffer)
        {
            // Byte 1 holds the payload length and the payload starts at byte 2. A length of 0
            // gives an empty payload, which parses as a default STMDebug message.
            byte[] payload = new byte[inputReportBuffer[1]];
            Array.Copy(inputReportBuffer, 2, payload, 0, payload.Length);
            STMDebug.STMDebug message = STMDebug.STMDebug.Parser.ParseFrom(payload);
            NLogger.Debug(Encoding.UTF8.GetString(message.Message.ToByteArray()), nameof(HidSTMDebug));
        }

        public override void HandleOutputReport()
        {
            NLogger.Debug("[TX override] not implemented yet", nameof(HidSTMDebug));
        }
    }
}
