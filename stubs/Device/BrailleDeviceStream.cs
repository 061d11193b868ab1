// Stand-in for the device's HID stream: the reports written to it go to the device stand-in, and
// its answers come back as input reports, each a short while after the request (as over USB).
using System.Threading.Channels;
using HidSharp;

namespace DeviceStandIn;

internal sealed class BrailleDeviceStream(BrailleDevice device) : HidStream(device)
{
    private static readonly TimeSpan ReplyTime = TimeSpan.FromMilliseconds(20);
    private readonly Channel<(DateTime At, byte[] Report)> _input = Channel.CreateUnbounded<(DateTime, byte[])>();
    private readonly CancellationTokenSource _closed = new();

    public override int ReadTimeout { get; set; } = Timeout.Infinite;
    public override int WriteTimeout { get; set; } = Timeout.Infinite;

    public override void Write(byte[] buffer, int offset, int count)
    {
        ObjectDisposedException.ThrowIf(_closed.IsCancellationRequested, this);
        byte[][] answers = device.Answer(buffer.AsSpan(offset, count).ToArray()).ToArray();
        DateTime at = DateTime.UtcNow + ReplyTime;
        foreach (byte[] report in answers)
        {
            _input.Writer.TryWrite((at, report));
        }
    }

    // Reads wait without holding a thread, as HidDeviceInputReceiver keeps one read pending.
    public override IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback? callback, object? state) =>
        TaskToAsyncResult.Begin(ReadAsync(buffer, offset, count), callback, state);

    public override int EndRead(IAsyncResult asyncResult) => TaskToAsyncResult.End<int>(asyncResult);

    public override int Read(byte[] buffer, int offset, int count) => ReadAsync(buffer, offset, count).GetAwaiter().GetResult();

    public override async Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
    {
        try
        {
            var (at, report) = await _input.Reader.ReadAsync(_closed.Token);
            TimeSpan wait = at - DateTime.UtcNow;
            if (wait > TimeSpan.Zero)
            {
                await Task.Delay(wait, _closed.Token);
            }
            int length = Math.Min(count, report.Length);
            Array.Copy(report, 0, buffer, offset, length);
            return length;
        }
        catch (OperationCanceledException)
        {
            throw new IOException("The device stream is closed.");
        }
    }

    public override void GetFeature(byte[] buffer, int offset, int count) => throw new NotSupportedException();

    public override void SetFeature(byte[] buffer, int offset, int count) => throw new NotSupportedException();

    protected override void Dispose(bool disposing)
    {
        _closed.Cancel();
        base.Dispose(disposing);
    }
}
