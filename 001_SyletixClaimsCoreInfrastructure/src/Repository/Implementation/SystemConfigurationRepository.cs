/*
 * Serves SystemConfiguration entities through ISystemConfigurationRepository using only members
 * inherited from BaseRepository.
 */
namespace Syletix.Claims.Core.Infrastructure.Repository.Implementation
{
    public class SystemConfigurationRepository : FwkMobile.Repository.BaseRepository<Domain.SystemConfiguration>, Interfaces.ISystemConfigurationRepository
    {

    }
}
