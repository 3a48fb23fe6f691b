using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models.Layout;

namespace Syletix.Claims.Core.Infrastructure.Services.Interfaces
{
    /// <summary>
    /// Layouts as a tree or flattened; the filter narrows the result to the given layouts.
    /// </summary>
    public interface ILayoutService : IBaseService
    {
        //Todos los elementos que pertencen al layout indicado y a sus Subclases
        Task<IList<LayoutDto>> GetAllAsTree(IList<LayoutDto> filter);

        Task<IList<LayoutDto>> GetAllAsPlain(IList<LayoutDto> filter);

    }
}
