/*
 * Staff service adding one query that returns the staff as a list of StaffDto.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;

namespace Syletix.Claims.Core.Infrastructure.Services.Interfaces
{
    public interface IStaffService : IBaseService
    {
        Task<IList<StaffDto>> GetAll();
    }
}
