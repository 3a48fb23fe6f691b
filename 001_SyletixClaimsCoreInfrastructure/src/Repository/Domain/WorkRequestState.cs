using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using SQLite;
using System;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    /// <summary>
    /// One row for each state change of a request; together the rows form its history.
    /// </summary>
    public class WorkRequestState : IEntity
    {
        /// <summary>
        /// Id del estado
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Id de la Solicitud
        /// </summary>
        [DataMember]
        public int WorkRequestId { get; set; }

        /// <summary>
        /// Nombre del usuario que le cambió el estado a la solicitud
        /// </summary>
        [DataMember]
        public string StaffName { get; set; }

        /// <summary>
        /// Apellido del usuario que le cambió el estado a la solicitud
        /// </summary>
        [DataMember]
        public string StaffLastname { get; set; }

        /// <summary>
        /// Fecha en la que se cambió el estado
        /// </summary>
        [DataMember]
        public DateTime Date { get; set; }

        /// <summary>
        /// Id del estado tomado de la entidad administrativestate
        /// </summary>
        [DataMember]
        public int StateId { get; set; }
    }
}
