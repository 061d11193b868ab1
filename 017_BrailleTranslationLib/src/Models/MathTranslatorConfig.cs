/*
 * Holds one math translator's settings as plain values, with no checks and no derived state. The
 * name, type, indicator, the two back file names and the three table names are stored exactly as
 * passed, and all of them except Grade can be changed afterward through public fields or
 * properties.
 */
using BrailleTranslationLib.Enums;


namespace BrailleTranslationLib.Models
{
    public class MathTranslatorConfig
    {
        private string friendlyName;

        /// <summary>
        /// The constructor fixes this to BrailleGrade.Maths, and because the field is readonly it
        /// cannot change after construction, unlike every other setting here.
        /// </summary>
        public readonly BrailleGrade Grade;

        /// <summary>
        /// This is a public field with no property wrapper, copied from the techPassagePrefix
        /// argument.
        /// </summary>
        public string TechnicalPassageIndicator;

        private TranslatorType type;

        private string backFile1;

        private string backFile2;

        private string secondaryBrailleTable;

        private string secondaryScanningControlTable;

        private string scrubTable;

        /// <summary>
        /// The three trailing table names default to empty strings when left out. No argument is
        /// validated, so a null is stored as given.
        /// </summary>
        public MathTranslatorConfig(string friendlyName, TranslatorType type, string techPassagePrefix, string back1, string back2, string secondaryBrailleTable = "", string secondaryScanningControlTable="", string scrubTable="")
        {
            this.friendlyName = friendlyName;
            this.Grade = BrailleGrade.Maths;
            this.TechnicalPassageIndicator = techPassagePrefix;
            this.type = type;
            this.backFile1 = back1;
            this.backFile2 = back2;
            this.secondaryBrailleTable = secondaryBrailleTable;
            this.secondaryScanningControlTable = secondaryScanningControlTable;
            this.scrubTable = scrubTable;
        }

        public string FriendlyName
        {
            get { return friendlyName; }
            set { friendlyName = value; }
        }

        public TranslatorType Type
        {
            get { return type; }
            set { type = value; }
        }

        public string BackFile1
        {
            get { return backFile1; }
            set { backFile1 = value; }
        }

        public string BackFile2
        {
            get { return backFile2; }
            set { backFile2 = value; }
        }

        public string SecondaryBrailleTable
        {
            get { return secondaryBrailleTable; }
            set { secondaryBrailleTable = value; }
        }

        public string SecondaryScanningControlTable
        {
            get { return secondaryScanningControlTable; }
            set { secondaryScanningControlTable = value; }
        }

        public string ScrubTable
        {
            get { return scrubTable; }
            set { scrubTable = value; }
        }
    }
}
