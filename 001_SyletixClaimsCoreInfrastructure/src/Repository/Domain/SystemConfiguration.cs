using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using SQLite;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    /// <summary>
    /// Named switch; Enabled and Value are read together.
    /// </summary>
    public class SystemConfiguration : IEntity
    {
        /// <summary>
        /// Id de la configuración
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; }

        /// <summary>
        /// Estado de la configuración
        /// </summary>
        [DataMember]
        public bool Enabled { get; set; }

        /// <summary>
        /// Nombre de la configuración
        /// </summary>
        [DataMember]
        public string Value { get; set; }
    }
}
