/*
 * Work request storage exposing status views, each as a list query paired with a count query: all,
 * pending accordance, in management, finished and to authorize, plus unsynchronized and authorized
 * lists and removal of synchronized rows.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;

namespace Syletix.Claims.Core.Infrastructure.Repository.Interfaces
{
    public interface IWorkRequestRepository
        : IBaseRepository<WorkRequest>
    {
        Task<List<WorkRequest>> GetAllUnsynchronized();

        /// <summary>
        /// Same signature and return type as the base repository's GetAll, so one implementing
        /// method serves both.
        /// </summary>
        Task<List<WorkRequest>> GetAll();

        Task<int> GetAllCount();

        Task<List<WorkRequest>> GetPendingAccordance(int id = 0);

        Task<int> GetPendingAccordanceCount();

        Task<List<WorkRequest>> GetInManagement();

        Task<int> GetInManagementCount();

        Task<List<WorkRequest>> GetFinished();

        Task<int> GetFinishedCount();

        Task<List<WorkRequest>> GetToAuthorize();

        Task<int> GetToAuthorizeCount();

        Task<List<WorkRequest>> GetAllAuthorized();

        Task RemoveAllSynchronized();
    }
}
