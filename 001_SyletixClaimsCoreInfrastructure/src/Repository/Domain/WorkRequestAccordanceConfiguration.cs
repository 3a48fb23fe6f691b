/*
 * SQLite row for one rating variable in an accordance configuration, identified by a local
 * auto-incremented Id and a Guid, with visibility, order, an optional category and an optional
 * deleted date.
 */
using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using SQLite;
using System;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    public class WorkRequestAccordanceConfiguration : IEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Unlike Attachment and WorkRequest, this Guid has no initializer, so it holds whatever
        /// value is assigned.
        /// </summary>
        [DataMember]
        public Guid Guid { get; set; }

        /// <summary>
        /// Nombre de la variable a calificar
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public DateTime? DeletedDate { get; set; }

        [DataMember]
        public bool Visible { get; set; }

        [DataMember]
        public int Order { get; set; }

        [DataMember]
        public Guid? CategoryId { get; set; }
    }
}
