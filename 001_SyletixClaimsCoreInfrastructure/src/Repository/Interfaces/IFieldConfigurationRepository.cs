using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;

namespace Syletix.Claims.Core.Infrastructure.Repository.Interfaces
{
    /// <summary>
    /// Field configuration can come from a menu module or from a category.
    /// </summary>
    public interface IFieldConfigurationRepository
        : IBaseRepository<FieldConfiguration>
    {
        /// <summary>
        /// Gets the configuration of a menu module
        /// </summary>
        Task<IList<FieldConfiguration>> GetByOptionMenu(int optionMenu);

        /// <summary>
        /// A single field's configuration within one menu module.
        /// </summary>
        Task<FieldConfiguration> GetFieldByOptionMenu(int optionMenu, int field);

        /// <summary>
        /// Gets the configuration of a category
        /// </summary>
        Task<IList<FieldConfiguration>> GetByCategoryId(Guid categoryId);

        Task<FieldConfiguration> GetFieldByCategoryId(Guid categoryId, int field);
    }
}
