/*
 * Describes one table-of-contents heading with its position, name, audio length, relative position
 * and level, built from single values or from a CliHeadingInformation.
 */
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Reader
{
    public class HeadingInformation(int position, string name, double audioLength, double relativePosition, int level)
    {
        /// <summary>
        /// Backs Name; its private setter means only code inside this class can change the name
        /// after construction.
        /// </summary>
        private string _name = name;

        public HeadingInformation(CliHeadingInformation information) : this (information.position, information.name, 
            information.audioLength, information.relativePosition, information.level)
        {
        }

        public int Position { get; } = position;

        public string Name 
        { 
            get => _name; 
            private set => _name = value; 
        }

        public double AudioLength { get; } = audioLength;

        public double RelativePosition { get; } = relativePosition;

        public int Level { get; } = level;
    }
}
