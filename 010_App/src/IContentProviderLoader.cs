/*
 * Turns a content provider into BookOpenOptions asynchronously.
 */
using System.Threading.Tasks;

public interface IContentProviderLoader
{
    Task<BookOpenOptions> LoadContentAsync(Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.ContentProvider provider);
}
