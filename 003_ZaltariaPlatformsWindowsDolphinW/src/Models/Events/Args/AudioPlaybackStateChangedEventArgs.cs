using System;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Events.Args {
    /// <summary>
    /// Class that contains details about the audio playback state
    /// that were provided through the <see cref="Wrapper.AudioPlaybackStateChanged"/> event.
    /// </summary>
    public class AudioPlaybackStateChangedEventArgs : EventArgs {
        /// <summary>
        /// Set once at construction, so every handler sees the same state.
        /// </summary>
        private readonly bool _isPlaying;

        /// <summary>
        /// Initializes a new instance of the <see cref="AudioPlaybackStateChangedEventArgs"/> class.
        /// </summary>
        /// <param name="state">
        /// Indicates whether audio playback is taking place.
        /// </param>
        public AudioPlaybackStateChangedEventArgs(bool state) {
            _isPlaying = state;
        }

        /// <summary>
        /// Gets a value indicating whether audio playback is taking place.
        /// </summary>
        public bool IsPlaying => _isPlaying;
    }
}
