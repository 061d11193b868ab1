/*
 * An exception whose message comes from a decoded resource string, optionally wrapping an inner
 * exception.
 */
using System;

public sealed class BookshelfException : Exception
{
    public BookshelfException() : base(StringDecoder.bfz(21304542))
    {
    }

    public BookshelfException(Exception innerException) : base(StringDecoder.bfz(21304570), innerException)
    {
    }
}
