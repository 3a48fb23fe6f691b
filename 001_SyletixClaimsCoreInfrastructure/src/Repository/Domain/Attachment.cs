/*
 * SQLite row for a file attached to another entity, holding its raw bytes, metadata and sync
 * state. Id is the local auto-incremented key and is separate from AttachmentId. Each new instance
 * gets a fresh Guid.
 */
using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using SQLite;
using System;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    public class Attachment : IEntity
    {
        [DataMember]
        public int AttachmentId { get; set; }

        /// <summary>
        /// SQLite assigns this on insert, so it does not carry the AttachmentId value.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [DataMember]
        public int EntityId { get; set; }

        [DataMember]
        public int EntityTypeId { get; set; }

        [DataMember]
        public int OriginalEntityTypeId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string FileType { get; set; }

        /// <summary>
        /// Byte count stored separately from Data, so the two are not kept in step here.
        /// </summary>
        [DataMember]
        public long FileSize { get; set; }

        /// <summary>
        /// The whole file content is stored inside the row.
        /// </summary>
        [DataMember]
        public byte[] Data { get; set; }

        [DataMember]
        public string Entity { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public SynchronizationState State { get; set; }

        /// <summary>
        /// Para guardar el nombre de la foto para mi generación
        /// </summary>
        [DataMember]
        public Guid Guid { get; set; } = Guid.NewGuid();
    }
}
