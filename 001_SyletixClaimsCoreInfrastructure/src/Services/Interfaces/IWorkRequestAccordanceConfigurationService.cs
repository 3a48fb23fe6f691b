/*
 * Accordance configuration service with one Get whose optional category Guid can be omitted,
 * matching the repository's filtered overload.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;

namespace Syletix.Claims.Core.Infrastructure.Services.Interfaces
{
    public interface IWorkRequestAccordanceConfigurationService : IBaseService
    {
        Task<IList<WorkRequestAccordanceConfigurationDto>> Get(Guid? categoryId = null);
    }

}
