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
        /// The message is used as given, and the inner exception is kept as
        /// InnerException.
        /// </summary>
        public InvalidLatexSyntaxException(string message, System.Exception innerException)
          : base(message, innerException) { }
    }
}
