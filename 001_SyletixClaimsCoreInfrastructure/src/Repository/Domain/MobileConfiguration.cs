using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using SQLite;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    /// <summary>
    /// Configuration value stored under a fixed Id. Value has no DataMember attribute.
    /// </summary>
    public class MobileConfiguration : IEntity
    {
        /// <summary>
        /// Id de la configuración
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; }

        /// <summary>
        /// Nombre de la configuración
        /// </summary>
        public string Value { get; set; }
    }
}
