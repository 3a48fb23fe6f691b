/*
 * SQLite row that links a category, by its Guid, to a Type string and an Ids string, under a local
 * auto-incremented key.
 */
using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using SQLite;
using System;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    public class CategoryDetail : IEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [DataMember]
        public Guid CategoryId { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string Ids { get; set; }
    }
}
