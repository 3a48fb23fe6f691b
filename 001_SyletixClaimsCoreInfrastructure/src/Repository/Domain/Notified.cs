/*
 * SQLite row that records an entity name together with an entity id, under a locally
 * auto-incremented key.
 */
using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using SQLite;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    public class Notified : IEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [DataMember]
        public string Entity { get; set; }

        [DataMember]
        public int EntityId { get; set; }
    }
}
