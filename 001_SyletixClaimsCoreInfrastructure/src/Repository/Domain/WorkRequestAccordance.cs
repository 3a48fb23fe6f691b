using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using SQLite;
using System;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    /// <summary>
    /// One rating per configured variable, joined to the request by WorkRequestId and to the
    /// variable by ConfigurationId.
    /// </summary>
    public class WorkRequestAccordance : IEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Nullable, unlike the Guid of the configuration.
        /// </summary>
        [DataMember]
        public Guid? Guid { get; set; }

        /// <summary>
        /// Calificación
        /// </summary>
        [DataMember]
        public double Rating { get; set; }

        /// <summary>
        /// Detalle de la calificación
        /// </summary>
        [DataMember]
        public string Details { get; set; }

        /// <summary>
        /// Id de la solicitud de servicio es su propiedad principal
        /// </summary>
        [DataMember]
        public int WorkRequestId { get; set; }

        /// <summary>
        /// Configuración de acordancia a la que se le hace la calificación
        /// </summary>
        [DataMember]
        public Guid ConfigurationId { get; set; }
    }
}
