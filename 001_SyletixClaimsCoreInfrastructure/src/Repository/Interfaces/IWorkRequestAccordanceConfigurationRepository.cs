/*
 * Accordance configuration storage offering a parameterless Get, a Get filtered by an optional
 * category Guid, and a single default configuration.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;

namespace Syletix.Claims.Core.Infrastructure.Repository.Interfaces
{
    public interface IWorkRequestAccordanceConfigurationRepository
        : IBaseRepository<WorkRequestAccordanceConfiguration>
    {
        Task<IList<WorkRequestAccordanceConfiguration>> Get();

        /// <summary>
        /// A call to Get() with no argument binds to the parameterless overload, not this one.
        /// </summary>
        Task<IList<WorkRequestAccordanceConfiguration>> Get(Guid? categoryId = null);

        Task<WorkRequestAccordanceConfiguration> GetDefault();
    }
}
