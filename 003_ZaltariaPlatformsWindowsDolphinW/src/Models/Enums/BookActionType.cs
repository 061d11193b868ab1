/*
 * Book actions as bit flags: each member is a distinct power of two, so actions combine with |,
 * and Nothing (0) means none.
 */
using System;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums
{
    [Flags]
    public enum BookActionType
    {
        Nothing = 0,
        BorrowBook = 1,
        ReturnBook = 2,
        AddToWishlist = 4,
        RemoveFromWishlist = 8,
        AssignToUser = 16,
        UnassignFromUser = 32,
        DownloadConfirmationOK = 64,
    }
}
