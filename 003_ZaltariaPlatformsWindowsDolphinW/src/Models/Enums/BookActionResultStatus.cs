/*
 * Result codes for a book action, where Invalid is zero and so is the default of an unset value.
 */
namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums
{
    public enum BookActionResultStatus
    {
        Invalid = 0,
        Ok = 1,
        Failed = 2,
        NoMoreLoans = 3,
        Success = 4,
        Genericerror = 5,
        NotEnoughSpace = 6,
        AlreadyDownloaded = 7
    }
}
