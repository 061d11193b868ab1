namespace BrailleReaderLib.Services.Interface;

public interface IFindService
{
    FindMatch? FindNext(string content, string searchText, int startIndex);

    FindMatch? FindPrevious(string content, string searchText, int startIndex);

    string ReplaceAll(string content, string searchText, string replaceText);
}
