/*
 * Holds one book's catalogue data and the set of actions allowed on it, and defines value equality
 * over that data. An instance is built either from explicit values or from a CliBook record plus
 * separately supplied Location and MetaNvp lists. In the CliBook case the numeric action field is
 * cast to BookActionType flags and the handle is wrapped in a new Handle. Equals, GetHashCode and
 * the == and != operators agree on which members count. The static Can..., No... and Need...
 * helpers each test AvailableBookActions against one flag and return false for a null book.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models
{

    /// <summary>
    /// Book
    /// </summary>
    public class Book

    {
        private string _id;

        private string _title;

        private string _author;

        private string _edition;

        private string _language;

        private string _contentProviderId;

        /// <summary>
        /// Order matters here: Equals compares this list element by element with SequenceEqual, and
        /// GetHashCode adds the elements in list order, so the same locations in another order make
        /// two books unequal.
        /// </summary>
        private List<Location> _locationsList;

        private bool _availableLocally;

        private string _localId;

        private string _thumbnail;

        private string _description;

        /// <summary>
        /// Treated like the location list: it is compared in order by Equals and hashed in order by
        /// GetHashCode.
        /// </summary>
        private List<MetaNvp> _metaNvpList;

        /// <summary>
        /// The handle takes no part in Equals or GetHashCode, so two books that differ only in
        /// their handle compare equal.
        /// </summary>
        private Handle _handle;

        /// <summary>
        /// Available actions on this book
        /// </summary>
        public BookActionType AvailableBookActions;



        /// <summary>
        /// Stores every argument through its property setter exactly as given; the two lists are
        /// kept by reference rather than copied, and no argument is checked for null.
        /// </summary>
        public Book(string id, string title, string author, string edition, string language, string contentProviderId, List<Location> locationsList, bool availableLocally, string localId, string thumbnail, string description, List<MetaNvp> metaNvpList, Handle handle, BookActionType availableBookActions)
        {
            Id = id;
            Title = title;
            Author = author;
            Edition = edition;
            Language = language;
            ContentProviderId = contentProviderId;
            LocationsList = locationsList;
            AvailableLocally = availableLocally;
            LocalId = localId;
            Thumbnail = thumbnail;
            Description = description;
            MetaNvpList = metaNvpList;
            Handle = handle;
            AvailableBookActions = availableBookActions;
        }

        /// <summary>
        /// Copies the scalar fields from cliBook, so cliBook must be non-null. Its handle value is
        /// wrapped in a new Handle, and its numeric action field is cast straight to
        /// BookActionType, so any bit pattern passes through unchecked; the two lists are taken
        /// from the caller as given.
        /// </summary>
        public Book(CliBook cliBook, List<Location> locationsList, List<MetaNvp> metaNvpList)
        {
            Id = cliBook.id;
            Title = cliBook.title;
            Author = cliBook.author;
            Edition = cliBook.edition;
            Language = cliBook.language;
            ContentProviderId = cliBook.contentProviderId;
            LocationsList = locationsList;
            AvailableLocally = cliBook.availableLocally;
            LocalId = cliBook.localId;
            Thumbnail = cliBook.thumbnail;
            Description = cliBook.description;
            MetaNvpList = metaNvpList;
            Handle = new Handle(cliBook.handle);
            AvailableBookActions = (BookActionType)cliBook.availableBookActions;
        }

        /// <summary>
        /// Id
        /// </summary>
        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// Title
        /// </summary>
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
            }
        }

        /// <summary>
        /// Author
        /// </summary>
        public string Author
        {
            get
            {
                return _author;
            }
            set
            {
                _author = value;
            }
        }

        /// <summary>
        /// Edition
        /// </summary>
        public string Edition
        {
            get
            {
                return _edition;
            }
            set
            {
                _edition = value;
            }
        }

        /// <summary>
        /// Language
        /// </summary>
        public string Language
        {
            get
            {
                return _language;
            }
            set
            {
                _language = value;
            }
        }

        /// <summary>
        /// ContentProviderId
        /// </summary>
        public string ContentProviderId
        {
            get
            {
                return _contentProviderId;
            }
            set
            {
                _contentProviderId = value;
            }
        }

        /// <summary>
        /// LocationsList
        /// </summary>
        public List<Location> LocationsList
        {
            get
            {
                return _locationsList;
            }
            set
            {
                _locationsList = value;
            }
        }

        /// <summary>
        /// AvailableLocally
        /// </summary>
        public bool AvailableLocally
        {
            get
            {
                return _availableLocally;
            }
            set
            {
                _availableLocally = value;
            }
        }

        /// <summary>
        /// LocalId
        /// </summary>
        public string LocalId
        {
            get
            {
                return _localId;
            }
            set
            {
                _localId = value;
            }
        }

        /// <summary>
        /// Thumbnail
        /// </summary>
        public string Thumbnail
        {
            get
            {
                return _thumbnail;
            }
            set
            {
                _thumbnail = value;
            }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        /// <summary>
        /// MetaNvpList
        /// </summary>
        public List<MetaNvp> MetaNvpList
        {
            get
            {
                return _metaNvpList;
            }
            set
            {
                _metaNvpList = value;
            }
        }

        /// <summary>
        /// Handle
        /// </summary>
        public Handle Handle
        {
            get
            {
                return _handle;
            }
            set
            {
                _handle = value;
            }
        }

        public override string ToString()
        {
            // Joins two fixed text segments from StringDecryptor.Decrypt with Title and
            // AvailableLocally; every other member is left out of the text.
            return $"{StringDecryptor.Decrypt(-201169451)}{Title}{StringDecryptor.Decrypt(-201169466)}{AvailableLocally}";
        }

        /// <summary>
        /// ReferenceEquals is used rather than == so that this operator does not call itself. It
        /// also makes two nulls equal, while exactly one null gives false before Equals is reached.
        /// </summary>
        public static bool operator ==(Book? a, Book? b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            if (a is null || b is null)
            {
                return false;
            }
            return a.Equals(b);
        }

        public static bool operator !=(Book? a, Book? b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Any argument that is not a Book, null included, gives false. Otherwise every string
        /// member, both lists and AvailableBookActions must match: strings are compared by value
        /// with ==, and the lists with SequenceEqual in order, so both books' LocationsList and
        /// MetaNvpList must be non-null here.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is not Book)
            {
                return false;
            }

            Book book = (Book)obj;
            return Id == book.Id && Title == book.Title && Author == book.Author && Edition == book.Edition && Language == book.Language && ContentProviderId == book.ContentProviderId && LocationsList.SequenceEqual(book.LocationsList) && AvailableLocally == book.AvailableLocally && LocalId == book.LocalId && Thumbnail == book.Thumbnail && Description == book.Description && MetaNvpList.SequenceEqual(book.MetaNvpList) && AvailableBookActions == book.AvailableBookActions;
        }

        /// <summary>
        /// Folds each location and then each MetaNvp into one accumulator in list order, so both
        /// lists must be non-null. HashCode.Combine takes at most eight values, so two calls are
        /// nested: the inner one hashes Id through LocalId, and the outer one adds Thumbnail,
        /// Description and the list hash. AvailableBookActions and Handle are left out, which still
        /// keeps equal books hashing alike.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hashCode = default(HashCode);

            LocationsList.ForEach(delegate (Location location)
            {
                hashCode.Add(location);
            });
            MetaNvpList.ForEach(delegate (MetaNvp metaNvp)
            {
                hashCode.Add(metaNvp);
            });
            return System.HashCode.Combine(System.HashCode.Combine(Id, Title, Author, Edition, Language, ContentProviderId, AvailableLocally, LocalId), Thumbnail, Description, hashCode.ToHashCode());
        }

        /// <summary>
        /// True only when AvailableBookActions equals Nothing exactly. A null book gives false, as
        /// it does for every helper below; the null test runs through the overloaded != operator.
        /// </summary>
        public static bool NoBookAction(Book book)
        {
            return book != null && book.AvailableBookActions == BookActionType.Nothing;
        }

        /// <summary>
        /// Masks AvailableBookActions with BorrowBook and requires every BorrowBook bit to be
        /// present. For example, a value of BorrowBook | AddToWishlist passes both here and in
        /// CanAddToWishlist.
        /// </summary>
        public static bool CanBorrow(Book book)
        {
            return book != null && (book.AvailableBookActions & BookActionType.BorrowBook) == BookActionType.BorrowBook;
        }

        public static bool CanReturn(Book book)
        {
            return book != null && (book.AvailableBookActions & BookActionType.ReturnBook) == BookActionType.ReturnBook;
        }

        public static bool CanAddToWishlist(Book book)
        {
            return book != null && (book.AvailableBookActions & BookActionType.AddToWishlist) == BookActionType.AddToWishlist;
        }

        public static bool CanRemoveFromWishlist(Book book)
        {
            return book != null && (book.AvailableBookActions & BookActionType.RemoveFromWishlist) == BookActionType.RemoveFromWishlist;
        }

        public static bool CanAssignBookToUser(Book book)
        {
            return book != null && (book.AvailableBookActions & BookActionType.AssignToUser) == BookActionType.AssignToUser;
        }

        public static bool CanUnassignBookToUser(Book book)
        {
            return book != null && (book.AvailableBookActions & BookActionType.UnassignFromUser) == BookActionType.UnassignFromUser;
        }

        /// <summary>
        /// Uses the same mask test for DownloadConfirmationOK: the result is true whenever that
        /// flag is set, whatever other flags accompany it.
        /// </summary>
        public static bool NeedDownloadConfirmation(Book book)
        {
            return book != null && (book.AvailableBookActions & BookActionType.DownloadConfirmationOK) == BookActionType.DownloadConfirmationOK;
        }
    }
}
