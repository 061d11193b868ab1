using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;

internal sealed class RenderInfoProvider : IContentProviderLoader
{
    private readonly IProviderFactory _providerFactory;

    public RenderInfoProvider(IProviderFactory providerFactory)
    {
        _providerFactory = providerFactory;
    }

    public async Task<BookOpenOptions?> LoadContentAsync(ContentProvider provider)
    {
        var bookInfoSource = _providerFactory.CreateProvider(provider.Id);
        if (bookInfoSource != null)
        {
            // Only the first root entry's render info is used. A null or empty Root, or no
            // provider for the Id, yields null.
            List<RenderInfo>? renderInfo = provider.Root?.FirstOrDefault()?.RenderInfo;
            if (renderInfo != null)
            {
                return new BookOpenOptions(provider.Id, renderInfo, bookInfoSource);
            }
        }
        return null;
    }
}
