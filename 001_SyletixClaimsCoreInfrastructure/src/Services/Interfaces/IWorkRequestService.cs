/*
 * Work request service in list-item form: a general list, then list and count pairs for all,
 * pending accordance, in management, finished and to authorize, matching the repository's views;
 * plus full lookup by id, save, accordance setting, voucher saving and deletion.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models.Voucher;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;

namespace Syletix.Claims.Core.Infrastructure.Services.Interfaces
{
    public interface IWorkRequestService : IBaseService
    {
        Task<List<WorkRequestListItem>> GetList();

        Task<List<WorkRequestListItem>> GetAllList();

        Task<int> GetAllCount();

        Task<List<WorkRequestListItem>> GetPendingAccordanceList();

        Task<int> GetPendingAccordanceCount();

        Task<List<WorkRequestListItem>> GetInManagementList();

        Task<int> GetInManagementCount();

        Task<List<WorkRequestListItem>> GetFinishedList();

        Task<int> GetFinishedCount();

        Task<List<WorkRequestListItem>> GetToAuthorizeList();

        Task<int> GetToAuthorizeCount();

        Task<WorkRequestDto> GetById(int id);

        Task Save(WorkRequestDto workRequest);

        /// <summary>
        /// Takes a general accordance separately from the accordance list for the given work
        /// request.
        /// </summary>
        Task SetAccordance(int workRequestId, WorkRequestAccordanceDto generalAccordance, IList<WorkRequestAccordanceDto> accordance);

        Task SaveVoucher(VoucherDto voucherDto);

        Task Delete(int id);
    }
}
