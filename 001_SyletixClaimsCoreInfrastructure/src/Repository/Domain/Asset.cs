using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using System;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    /// <summary>
    /// Row for one asset, keyed by the int Id inherited from Entity. The plant, sector, location,
    /// functional group, layout and client are stored both as ids and as display names, so the
    /// names can be shown offline without joining other tables.
    /// </summary>
    public class Asset : Entity
    {
        /// <summary>
        /// Clave del activo
        /// </summary>
        [DataMember]
        public string Key { get; set; }

        /// <summary>
        /// Id de la Categoria
        /// </summary>
        [DataMember]
        public int TypeId { get; set; }

        /// <summary>
        /// Nombre de la categoria
        /// </summary>
        [DataMember]
        public string Type { get; set; }

        /// <summary>
        /// Id del Plant
        /// </summary>
        [DataMember]
        public int? PlantId { get; set; }

        /// <summary>
        /// Id del Sector
        /// </summary>
        [DataMember]
        public int? SectorId { get; set; }

        /// <summary>
        /// Id de la Localización
        /// </summary>
        [DataMember]
        public int? LocationId { get; set; }

        /// <summary>
        /// Id del Grupo funcional
        /// </summary>
        [DataMember]
        public int? FunctionalGroupId { get; set; }

        /// <summary>
        /// Nombre de la Planta
        /// </summary>
        [DataMember]
        public string Plant { get; set; }

        /// <summary>
        /// Nombre del Sector
        /// </summary>
        [DataMember]
        public string Sector { get; set; }

        /// <summary>
        /// Nombre de la Localización
        /// </summary>
        [DataMember]
        public string Location { get; set; }

        /// <summary>
        /// Nombre del Grupo funcional
        /// </summary>
        [DataMember]
        public string FunctionalGroup { get; set; }

        /// <summary>
        /// Id del Layout
        /// </summary>
        [DataMember]
        public Guid LayoutId { get; set; }

        /// <summary>
        /// Nombre del Layout
        /// </summary>
        [DataMember]
        public string Layout { get; set; }

        /// <summary>
        /// Nombre del estado = Inactivo | Activo
        /// </summary>
        [DataMember]
        public string State { get; set; }

        /// <summary>
        /// Estado del regitro 0 | 1
        /// </summary>
        [DataMember]
        public int? StateId { get; set; }

        /// <summary>
        /// Latitud de la maquina para el mapa
        /// </summary>
        [DataMember]
        public double? Latitude { get; set; }

        /// <summary>
        /// Longitud de la maquina para el mapa
        /// </summary>
        [DataMember]
        public double? Longitude { get; set; }

        /// <summary>
        /// Stored as a nullable int rather than a bool, so null (no value received) stays distinct
        /// from 0.
        /// </summary>
        [DataMember]
        public int? ShowInWorkRequest { get; set; }

        /// <summary>
        /// Registra Lectuas
        /// </summary>
        [DataMember]
        public bool RecordReadings { get; set; }

        /// <summary>
        /// Fecha de creación del registro
        /// </summary>
        [DataMember]
        public DateTime CreatedDate { get; set; }


        /// <summary>
        /// Nullable, so an asset may come without a client; Client then holds no name for it
        /// either.
        /// </summary>
        [DataMember]
        public int? ClientId { get; set; }


        [DataMember]
        public string Client { get; set; }

        /// <summary>
        /// Free text stored as it is received, with no length limit applied here.
        /// </summary>
        [DataMember]
        public string Details { get; set; }
    }
}
