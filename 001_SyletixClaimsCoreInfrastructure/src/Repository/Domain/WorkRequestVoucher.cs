using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using SQLite;
using System;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    /// <summary>
    /// Material requisition linked to a request by WorkRequestId.
    /// </summary>
    public class WorkRequestVoucher : IEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Kept apart from Id, which SQLite assigns locally on insert.
        /// </summary>
        [DataMember]
        public int VoucherId { get; set; }

        /// <summary>
        /// Número de la requisición de materiales
        /// </summary>
        [DataMember]
        public int Number { get; set; }

        /// <summary>
        /// Fecha en que se creó la requisición
        /// </summary>
        [DataMember]
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// Id del usuario que crea la requisición
        /// </summary>
        [DataMember]
        public int? ResponsibleId { get; set; }

        /// <summary>
        /// Nombre del usuario responsable de la requisición
        /// </summary>
        [DataMember]
        public string ResponsibleName { get; set; }

        /// <summary>
        /// Apellido del usuario responsable de la requisición
        /// </summary>
        [DataMember]
        public string ResponsibleLastname { get; set; }

        /// <summary>
        /// Nombre del tipo de requisición
        /// </summary>
        [DataMember]
        public string VoucherType { get; set; }

        /// <summary>
        /// Parameter value taken from the voucher type.
        /// </summary>
        [DataMember]
        public string VoucherTypeParameter1 { get; set; }

        /// <summary>
        /// Autorización : null : Pendiente | true : Aprobado | false : Rechazado
        /// </summary>
        [DataMember]
        public bool? Authorization { get; set; }

        /// <summary>
        /// Detalles de autorización por ej; el motivo del rechazo
        /// </summary>
        [DataMember]
        public string AuthorizationDetails { get; set; }

        /// <summary>
        /// Costo total de la requisición
        /// </summary>
        [DataMember]
        public double TotalCost { get; set; }

        /// <summary>
        /// Símbolo de la moneda
        /// </summary>
        [DataMember]
        public string CurrencySymbol { get; set; }

        /// <summary>
        /// Request this requisition belongs to.
        /// </summary>
        [DataMember]
        public int WorkRequestId { get; set; }

        /// <summary>
        /// Synchronization state for offline sync.
        /// </summary>
        [DataMember]
        public SynchronizationState State { get; set; }
    }
}
