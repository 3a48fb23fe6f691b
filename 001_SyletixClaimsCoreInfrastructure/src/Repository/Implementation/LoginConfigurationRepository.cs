/*
 * Repository for login configuration rows. It declares no members beyond those of the base
 * repository.
 */
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;

namespace Syletix.Claims.Core.Infrastructure.Repository.Implementation
{
    public class LoginConfigurationRepository : BaseRepository<LoginConfiguration>,
        ILoginConfigurationRepository
    {
    }
}
