/*
 * Custom field storage whose queries take the menu option as a plain int, optionally narrowed to
 * one entity, with removals by entity or driven by a doNotRemove id list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;

namespace Syletix.Claims.Core.Infrastructure.Repository.Interfaces
{
    public interface ICustomFieldRepository
        : IBaseRepository<CustomField>
    {
        /// <summary>
        /// Gets the configuration of a menu module
        /// </summary>
        Task<IList<CustomField>> GetByOptionMenu(int optionMenu);

        Task<IList<CustomField>> GetByEntityId(int optionMenu, int entityId);

        /// <summary>
        /// Unlike the queries, this removal takes the OptionMenu enum rather than an int.
        /// </summary>
        Task RemoveAll(IEnumerable<int> doNotRemove, OptionMenu optionMenu);

        Task RemoveByEntityId(int optionMenu, int entityId);
    }
}
