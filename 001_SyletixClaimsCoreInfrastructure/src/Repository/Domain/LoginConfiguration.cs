/*
 * SQLite row with a single RegisterUser flag under a local auto-incremented key.
 */
using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using SQLite;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    public class LoginConfiguration : IEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [DataMember]
        public bool RegisterUser { get; set; }
    }
}
