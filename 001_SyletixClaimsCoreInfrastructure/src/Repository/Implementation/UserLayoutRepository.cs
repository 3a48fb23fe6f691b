/*
 * Supplies UserLayout persistence via IUserLayoutRepository, with every operation coming from
 * BaseRepository.
 */
namespace Syletix.Claims.Core.Infrastructure.Repository.Implementation
{
    public class UserLayoutRepository : FwkMobile.Repository.BaseRepository<Domain.UserLayout>, Interfaces.IUserLayoutRepository
    {

    }
}
