/*
 * Int Id every repository entity must expose; BaseRepository queries it.
 */
namespace Syletix.Claims.Core.FwkMobile.Repository.Domain
{
    public interface IEntity
    {
        int Id { get; set; }
    }
}
