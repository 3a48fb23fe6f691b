/*
 * Category detail storage adding a lookup of one category's detail rows by Guid, unlike the int Id
 * the base repository uses.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;

namespace Syletix.Claims.Core.Infrastructure.Repository.Interfaces
{
    public interface ICategoryDetailRepository
        : IBaseRepository<CategoryDetail>
    {
        /// <summary>
        /// Gets the configuration of a category
        /// </summary>
        Task<IList<CategoryDetail>> GetByCategoryId(Guid categoryId);
    }
}
