internal sealed partial class SoundPlayer: global::System.IDisposable
{
    private readonly global::System.Windows.Media.MediaPlayer player;

    private bool isDisposed;

    private readonly string soundFilePath;

    private SoundPlayer()
    {
        player = new global::System.Windows.Media.MediaPlayer();
        soundFilePath = global::System.IO.Path.Combine(global::System.AppDomain.CurrentDomain.BaseDirectory, StringDecoder.Decode(21304028), StringDecoder.Decode(21304012), StringDecoder.Decode(21304063));
        // End and failure share one handler, so a failed file is cleaned up the same way as one
        // that played through.
        player.MediaEnded += OnPlaybackStopped;
        player.MediaFailed += OnPlaybackStopped;
    }

    /// <summary>
    /// Lazy's default mode builds at most one player even under concurrent first access; the
    /// private constructor leaves this as the only way to create one.
    /// </summary>
    private static readonly global::System.Lazy<SoundPlayer> lazyInstance = new global::System.Lazy<SoundPlayer>(() => new SoundPlayer());

    public void Dispose()
    {
        // A second Dispose call does nothing.
        if (!isDisposed)
        {
            ReleasePlayer();
            isDisposed = true;
            global::System.GC.SuppressFinalize(this);
        }
    }

    public static SoundPlayer GetInstance() => lazyInstance.Value;

    /// <summary>
    /// The cue that the audio is back at normal speed.
    /// </summary>
    public void PlayNormalSpeedSound()
    {
        player.Open(new global::System.Uri(soundFilePath));
        player.Play();
    }

    private void OnPlaybackStopped(object sender, global::System.EventArgs e)
    {
        player.Close();
    }

    private void ReleasePlayer()
    {
        player.MediaEnded -= OnPlaybackStopped;
        player.MediaFailed -= OnPlaybackStopped;
        player.Close();
    }
}
