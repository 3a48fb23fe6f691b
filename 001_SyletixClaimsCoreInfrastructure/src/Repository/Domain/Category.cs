using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using SQLite;
using System;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    /// <summary>
    /// Declares its own Guid Id with the new keyword, which hides the int Id inherited from Entity,
    /// while it still reuses Entity's Description.
    /// </summary>
    public class Category : Entity
    {
        /// <summary>
        /// Id de la Categoria
        /// </summary>
        [PrimaryKey]
        new public Guid Id { get; set; }

        /// <summary>
        /// Id de la categoria padre
        /// </summary>
        [DataMember]
        public Guid Parent { get; set; }

        /// <summary>
        /// Parent holds another category's Guid, so rows form a tree; Order is a plain int beside
        /// it.
        /// </summary>
        [DataMember]
        public int Order { get; set; }

        [DataMember]
        public bool IsContainer { get; set; }

        [DataMember]
        public string Link { get; set; }

        [DataMember]
        public bool IsLink { get; set; }

        [DataMember]
        public bool InclusiveUserGroup { get; set; }

        [DataMember]
        public bool InclusiveEquipmentType { get; set; }

        [DataMember]
        public bool ShowAlarm { get; set; }

        /// <summary>
        /// Icon stored as raw bytes in the row.
        /// </summary>
        [DataMember]
        public byte[] Icon { get; set; }
    }
}
