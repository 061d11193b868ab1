using System;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Events.Args {
    /// <summary>
    /// Class that contains the position change data.
    /// </summary>
    public class PositionChangedEventArgs : EventArgs {
        /// <summary>
        /// Both values are fractions of the whole. AudioPosition uses -1 to mean no audio exists
        /// for this document position.
        /// </summary>
        private double _position;
        private double _audioPosition;

        /// <summary>
        /// Initializes a new instance of the <see cref="PositionChangedEventArgs"/> class.
        /// </summary>
        /// <param name="position">The fractional position in publication.</param>
        /// <param name="audioPosition">The fractional position in audio.</param>
        public PositionChangedEventArgs(double position, double audioPosition) {
            _position = position;
            _audioPosition = audioPosition;
        }

        /// <summary>
        /// Gets or sets the fractional position in publication.
        /// </summary>
        public double Position {
            // The setters let a handler change the values, and later handlers on the same event
            // then see the changed values.
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// Gets or sets the fractional position in audio.
        /// It should be set to -1 if there is no audio representation for the given document position.
        /// </summary>
        public double AudioPosition {
            get { return _audioPosition; }
            set { _audioPosition = value; }
        }
    }
}
