using CommonLib.ViewModels;

namespace FileManagerLib.ViewModels;

/// <summary>
/// The navigation parameters the search dialog (SearchItemViewModel) reads.
/// </summary>
internal static class Constants
{
    public const string SearchCommand = SearchItemViewModel.SearchParam;
    public const string CancelSearchCommand = SearchItemViewModel.CancelParam;
    public const string SearchText = SearchItemViewModel.CurrentSearchParam;
}
