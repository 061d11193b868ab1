/*
 * Holds one translator's settings and works out from the file names it is given whether it can
 * translate forward and back. The first constructor takes the four file names and sets TableId
 * empty. The second takes a table id and sets all four file names empty, so both of its capability
 * flags start false. The flags are computed once in the constructor and are plain public fields,
 * so changing a file property afterward does not update them.
 */
using BrailleTranslationLib.Enums;

namespace BrailleTranslationLib.Models
{
    public class TranslatorConfig
    {
        private string friendlyName;

        private string tableId;

        private BrailleGrade grade;

        private string foreignLngMethod2Forward;

        private string locale;

        /// <summary>
        /// True when at least one of the two forward file names was non-null and non-empty at
        /// construction. For example, forward1 "" and forward2 "a" give true.
        /// </summary>
        public bool CanForwardTranslate;

        public bool CanBackTranslate;

        private bool isComputerBraille;

        private bool isLearningTable;

        private bool stripCapitals;

        private TranslatorType type;

        private string forwardFile1;

        private string forwardFile2;

        private string backFile1;

        private string backFile2;

        /// <summary>
        /// The int grade is cast to BrailleGrade with no range check, so a number that has no named
        /// enum member is stored unchanged.
        /// </summary>
        public TranslatorConfig(string friendlyName, string locale, TranslatorType type, bool computer, bool isLearningTable, bool isNoCaps, int grade, string foreignLngMethod2Forward, string forward1, string forward2, string back1, string back2)
        {
            this.FriendlyName = friendlyName;
            this.Locale = locale;
            this.TableId = string.Empty;
            this.Type = type;
            this.IsComputerBraille = computer;
            this.IsLearningTable = isLearningTable;
            this.StripCapitals = isNoCaps;
            this.Grade = (BrailleGrade)grade;
            this.ForeignLngMethod2Forward = foreignLngMethod2Forward;
            this.ForwardFile1 = forward1;
            this.ForwardFile2 = forward2;
            this.BackFile1 = back1;
            this.BackFile2 = back2;
            // These lines read the properties assigned just above, so they must stay after the
            // file-name assignments or they would see null.
            CanForwardTranslate = !string.IsNullOrEmpty(ForwardFile1) || !string.IsNullOrEmpty(ForwardFile2);
            CanBackTranslate = !string.IsNullOrEmpty(BackFile1) || !string.IsNullOrEmpty(BackFile2);
        }
        /// <summary>
        /// tableId comes second, before locale, while in the other constructor locale is second.
        /// Swapping the two string arguments still compiles and silently stores each value in the
        /// wrong property.
        /// </summary>
        public TranslatorConfig(string friendlyName, string tableId, string locale, TranslatorType type, bool computer, bool isLearningTable, bool isNoCaps, int grade, string foreignLngMethod2Forward)
        {
            this.FriendlyName = friendlyName;
            this.Locale = locale;
            this.TableId = tableId;
            this.Type = type;
            this.IsComputerBraille = computer;
            this.IsLearningTable = isLearningTable;
            this.StripCapitals = isNoCaps;
            this.Grade = (BrailleGrade)grade;
            this.ForeignLngMethod2Forward = foreignLngMethod2Forward;
            this.ForwardFile1 = string.Empty;
            this.ForwardFile2 = string.Empty;
            this.BackFile1 = string.Empty;
            this.BackFile2 = string.Empty;
            CanForwardTranslate = !string.IsNullOrEmpty(ForwardFile1) || !string.IsNullOrEmpty(ForwardFile2);
            CanBackTranslate = !string.IsNullOrEmpty(BackFile1) || !string.IsNullOrEmpty(BackFile2);
        }


        public string FriendlyName
        {
            get { return friendlyName; }
            set { friendlyName = value; }
        }

        /// <summary>
        /// After the file-name constructor this is empty; only the table-id constructor or this
        /// setter gives it another value.
        /// </summary>
        public string TableId
        {
            get { return tableId; }
            set { tableId = value; }
        }

        public BrailleGrade Grade
        {
            get { return grade; }
            set { grade = value; }
        }

        public string ForeignLngMethod2Forward
        {
            get { return foreignLngMethod2Forward; }
            set { foreignLngMethod2Forward = value; }
        }
        public string Locale
        {
            get { return locale; }
            set { locale = value; }
        }


        public bool IsComputerBraille
        {
            get { return isComputerBraille; }
            set { isComputerBraille = value; }
        }

        public bool IsLearningTable
        {
            get { return isLearningTable; }
            set { isLearningTable = value; }
        }

        public bool StripCapitals
        {
            get { return stripCapitals; }
            set { stripCapitals = value; }
        }

        public TranslatorType Type
        {
            get { return type; }
            set { type = value; }
        }

        public string ForwardFile1
        {
            get { return forwardFile1; }
            set { forwardFile1 = value; }
        }

        public string ForwardFile2
        {
            get { return forwardFile2; }
            set { forwardFile2 = value; }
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
    }
}
