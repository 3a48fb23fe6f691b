/*
 * Binds Staff entities to IStaffRepository, relying wholly on inherited BaseRepository behaviour.
 */
namespace Syletix.Claims.Core.Infrastructure.Repository.Implementation
{
    public class StaffRepository : FwkMobile.Repository.BaseRepository<Domain.Staff>, Interfaces.IStaffRepository
    {

    }
}
