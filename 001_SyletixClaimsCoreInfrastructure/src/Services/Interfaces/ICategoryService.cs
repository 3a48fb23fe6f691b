/*
 * Category service listing CategoryDto entries through GetAllAsTree and fetching one by Guid, on
 * top of the shared sync contract.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models.Category;

namespace Syletix.Claims.Core.Infrastructure.Services.Interfaces
{
    public interface ICategoryService : IBaseService
    {
        Task<IList<CategoryDto>> GetAllAsTree();

        Task<CategoryDto> GetById(Guid id);
    }

}
