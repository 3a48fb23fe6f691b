/*
 * Repository for label configuration rows. It adds no queries and uses only the base repository's
 * members.
 */
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;

namespace Syletix.Claims.Core.Infrastructure.Repository.Implementation
{
    public class LabelRepository : BaseRepository<LabelConfiguration>, ILabelRepository
    {
    }
}
