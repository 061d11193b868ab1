/*
 * Plays one audio file at a time through NAudio, replacing any earlier playback. Callers start a
 * sound right away or after a delay, or stop it, and a one-slot semaphore serializes the
 * teardown-and-setup step so the reader and output device are always swapped together. Cancelling
 * the delay source on each new request lets only the latest delayed request proceed.
 */
using System.Threading.Tasks;
using NAudio.Wave;
using System;
using System.Threading;

namespace ControlCenter.Sections.Notifications;

internal sealed class AudioPlayer : IBlobStorage, IDisposable
{
    /// <summary>
    /// One-slot lock guarding _waveOut, _reader and _playbackCts, so ReleasePlayback and new setup
    /// never overlap.
    /// </summary>
    private readonly SemaphoreSlim _semaphore = new(1, 1);
    private WaveOutEvent? _waveOut;
    private MediaFoundationReader? _reader;
    private CancellationTokenSource? _playbackCts;
    private CancellationTokenSource? _delayCts;
    private bool _disposed;

    public async Task PlayAfterDelayAsync(string path, int delayMs)
    {
        try
        {
            // Cancels an earlier delayed request still waiting, so only the newest one reaches
            // playback.
            _delayCts?.Cancel();
            _delayCts = new CancellationTokenSource();
            //Wait few seconds after button is pressed to let the button sound be played
            await Task.Delay(delayMs, _delayCts.Token);
            // Reusing the delay token lets a newer request or StopAsync cancel this one while it
            // waits for the semaphore.
            await StartPlaybackAsync(path, _delayCts.Token);
        }
        catch (OperationCanceledException)
        {
        }
    }

    public async Task PlayAsync(string path, CancellationToken cancellationToken = default)
    {
        // Cancels any pending delayed play so it cannot start after this immediate one.
        _delayCts?.Cancel();
        await StartPlaybackAsync(path, cancellationToken);
    }

    public async Task StopAsync()
    {
        _delayCts?.Cancel();
        _playbackCts?.Cancel();
        // Waits without a token, so a stop always gets the lock and releases whatever is playing.
        await _semaphore.WaitAsync();
        try
        {
            ReleasePlayback();
        }
        catch (Exception e)
        {
            Zaltaria.NLogger.NLogger.Error(StringLookup.Get(-611983483), e, StringLookup.Get(-611983373));
        }
        finally
        {
            _semaphore.Release();
        }
    }

    private async Task StartPlaybackAsync(string path, CancellationToken cancellationToken)
    {
        _playbackCts?.Cancel();
        // A cancelled wait throws here, before anything is replaced, and is swallowed below.
        await _semaphore.WaitAsync(cancellationToken);
        try
        {
            // Disposes the previous device and reader first, so at most one sound plays.
            ReleasePlayback();
            _playbackCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            _reader = new MediaFoundationReader(path);
            _waveOut = new WaveOutEvent();
            _waveOut.Init(_reader);
            // Play does not block; the method returns while the sound continues.
            _waveOut.Play();
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception e)
        {
            Zaltaria.NLogger.NLogger.Error(StringLookup.Get(-611987407) + path, e, StringLookup.Get(-611983373));
        }
        finally
        {
            _semaphore.Release();
        }
    }

    private void ReleasePlayback()
    {
        // Nulling each field after disposal makes a repeated call a no-op.
        _playbackCts?.Dispose();
        _playbackCts = null;
        if (_waveOut is not null)
        {
            _waveOut.Stop();
            _waveOut.Dispose();
            _waveOut = null;
        }
        _reader?.Dispose();
        _reader = null;
    }

    private void Dispose(bool disposing)
    {
        if (_disposed)
            return;

        if (disposing)
            ReleasePlayback();

        _disposed = true;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
