/*
 * SQLite row for a work request that flattens related data into one record: requester and
 * attendant staff, asset, urgency, project, category, work order, reading and accordance results.
 * Id is the primary key without AutoIncrement, so its value comes from the caller or the source
 * data. State holds the row's SynchronizationState, and each new instance gets a fresh Guid.
 */
using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using SQLite;
using System;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    public class WorkRequest : IEntity
    {
        /// <summary>
        /// Número de la solcitud
        /// </summary>
        [DataMember]
        public int Number { get; set; }

        /// <summary>
        /// Id del empleado que canaliza la solicitud
        /// </summary>
        [DataMember]
        public int? AttendantId { get; set; }

        /// <summary>
        /// Nombre del empleado que canaliza la solicitud
        /// </summary>
        [DataMember]
        public string AttendantName { get; set; }

        /// <summary>
        /// Apellido del empleado que canaliza la solicitud
        /// </summary>
        [DataMember]
        public string AttendantLastName { get; set; }

        /// <summary>
        /// Id del empleado que realiza la solicitud
        /// </summary>
        [DataMember]
        public int StaffId { get; set; }

        /// <summary>
        /// Fecha en que se genera la solicitud
        /// </summary>
        [DataMember]
        public DateTime GenerateDate { get; set; }

        /// <summary>
        /// Nullable, unlike GenerateDate and CreatedDate, which are plain DateTime values and so
        /// always hold a date.
        /// </summary>
        [DataMember]
        public DateTime? RequiredDate { get; set; }

        [DataMember]
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// Nullable and stored independently of the IsDeleted flag further down; nothing here keeps
        /// the two in step.
        /// </summary>
        [DataMember]
        public DateTime? DeletedDate { get; set; }

        [DataMember]
        public int AssetId { get; set; }

        /// <summary>
        /// The asset's name, key and readings flag are stored on the request itself, next to
        /// AssetId.
        /// </summary>
        [DataMember]
        public string Asset { get; set; }

        [DataMember]
        public string AssetKey { get; set; }

        [DataMember]
        public bool AssetRecordReadings { get; set; }

        [DataMember]
        public int? UrgencyLevelId { get; set; }

        [DataMember]
        public string UrgencyLevel { get; set; }

        /// <summary>
        /// Urgency parameter strings are stored beside UrgencyLevelId and UrgencyLevel, so the
        /// urgency details travel with the request.
        /// </summary>
        [DataMember]
        public string Parameter1Urgency { get; set; }

        [DataMember]
        public string Parameter3Urgency { get; set; }

        [DataMember]
        public string Observations { get; set; }

        /// <summary>
        /// Nullable, so a request can exist with no linked work order; WorkOrderCloseDate is
        /// nullable as well.
        /// </summary>
        [DataMember]
        public int? WorkOrderId { get; set; }

        [DataMember]
        public DateTime? WorkOrderCloseDate { get; set; }

        [DataMember]
        public Guid? LayoutId { get; set; }

        [DataMember]
        public int UserId { get; set; }

        /// <summary>
        /// Three-valued: null, true or false. A plain bool would lose the null case.
        /// </summary>
        [DataMember]
        public bool? Authorize { get; set; }

        [DataMember]
        public int? ProjectId { get; set; }

        [DataMember]
        public string Project { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// ReadingId and Reading are both nullable, so a request may carry no reading.
        /// </summary>
        [DataMember]
        public int? ReadingId { get; set; }

        [DataMember]
        public double? Reading { get; set; }

        /// <summary>
        /// Nullable like Authorize, so an unset value stays distinct from false.
        /// </summary>
        [DataMember]
        public bool? CanGenerateWO { get; set; }

        [DataMember]
        public string StaffLastname { get; set; }

        [DataMember]
        public string StaffName { get; set; }

        [DataMember]
        public Guid? CategoryId { get; set; }

        [DataMember]
        public string Category { get; set; }

        [DataMember]
        public string CommentsSolution { get; set; }

        /// <summary>
        /// Accordance and the type, rating and details that follow are all nullable or reference
        /// types, so a request can have no accordance data at all.
        /// </summary>
        [DataMember]
        public bool? Accordance { get; set; }

        [DataMember]
        public int? AccordanceTypeId { get; set; }

        [DataMember]
        public string AccordanceType { get; set; }

        [DataMember]
        public double? AccordanceRating { get; set; }

        [DataMember]
        public string AccordanceDetails { get; set; }

        /// <summary>
        /// Plain int, not an enum.
        /// </summary>
        [DataMember]
        public int AdministrativeState { get; set; }

        [DataMember]
        public string AssociatedVoucherType { get; set; }

        [DataMember]
        public bool AssetStop { get; set; }

        /// <summary>
        /// Sync status of this local row as a SynchronizationState value.
        /// </summary>
        [DataMember]
        public SynchronizationState State { get; set; }

        /// <summary>
        /// Para guardar el nombre de la foto
        /// </summary>
        [DataMember]
        public Guid Guid { get; set; } = Guid.NewGuid();

        /// <summary>
        /// No AutoIncrement here, so an Id must be set before insert.
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; }
    }
}
