/*
 * Records where playback stands in a book: current page and heading, relative position, audio
 * position and total audio length, all read-only after construction.
 */
using System.Diagnostics.CodeAnalysis;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Reader
{
    [ExcludeFromCodeCoverage]
    public class BookPositionInformation(int currentPage, uint currentHeading, double currentRelativePosition, double currentAudioPosition, double audioDuration)
    {
        /// <summary>
        /// The source names differ from the properties: relativePosition feeds
        /// CurrentRelativePosition, audioPosition feeds CurrentAudioPosition and audioLength feeds
        /// AudioDuration.
        /// </summary>
        public BookPositionInformation(CliBookPositionInfo info) : this(info.currentPage, info.currentHeading, info.relativePosition, info.audioPosition, info.audioLength)
        {
        }

        public int CurrentPage { get; } = currentPage;

        public uint CurrentHeading { get; } = currentHeading;

        public double CurrentRelativePosition { get; } = currentRelativePosition;

        public double CurrentAudioPosition { get; } = currentAudioPosition;

        public double AudioDuration { get; } = audioDuration;
    }
}
