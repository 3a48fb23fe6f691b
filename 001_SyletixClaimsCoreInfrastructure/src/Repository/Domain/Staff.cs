using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using SQLite;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    /// <summary>
    /// Employee row keyed by the server id; it is not auto-increment.
    /// </summary>
    public class Staff : IEntity
    {
        /// <summary>
        /// Id de Empleado
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; }

        /// <summary>
        /// Nombre del empleado
        /// </summary>
        [DataMember]
        public string Names { get; set; }

        /// <summary>
        /// Apellido del empleado
        /// </summary>
        [DataMember]
        public string LastName { get; set; }

        /// <summary>
        /// Id de la especialidad del empleado
        /// </summary>
        [DataMember]
        public int SpecialtyId { get; set; }

        /// <summary>
        /// Nombre de la especialidad del empleado
        /// </summary>
        [DataMember]
        public string Specialty { get; set; }

        /// <summary>
        /// Nullable, so null means no supplier id is set.
        /// </summary>
        [DataMember]
        public int? SupplierId { get; set; }
    }
}
