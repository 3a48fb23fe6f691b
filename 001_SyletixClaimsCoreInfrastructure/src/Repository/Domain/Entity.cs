using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using SQLite;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    /// <summary>
    /// Base for rows keyed by the int id the server uses.
    /// </summary>
    public class Entity : IEntity
    {
        /// <summary>
        /// Id de la Entidad tal cual como está en syletix
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; }

        /// <summary>
        /// Nombre de la entidad
        /// </summary>
        [DataMember]
        public string Description { get; set; }
    }
}
