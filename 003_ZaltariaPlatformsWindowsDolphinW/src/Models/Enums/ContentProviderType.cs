/*
 * Provider kinds with explicit values, where typeNotSupported is zero and so is the default.
 */
namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums
{
    public enum ContentProviderType
    { 
        typeNotSupported = 0,
        typeBooks = 1 ,
        typeMagazine = 2 ,
        Unknown = 3,
        Ereader = 4,
        Oakwebreading = 5,
    }
}
