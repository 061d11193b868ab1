using System;


namespace BrailleTranslationLib.Exceptions
{
    public class InvalidLatexSyntaxException : Exception
    {
        public InvalidLatexSyntaxException()
            : base() { }
        public InvalidLatexSyntaxException(string message)
          : base(message) { }
        /// <summary>
        /// The message is used as a format string, and {0} receives the inner exception's
        /// ToString() text.
        /// </summary>
        public InvalidLatexSyntaxException(string message, System.Exception innerException)
          : base(string.Format(message, innerException)) { }
    }
}
