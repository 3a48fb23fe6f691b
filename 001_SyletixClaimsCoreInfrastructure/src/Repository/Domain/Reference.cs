using SQLite;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    /// <summary>
    /// Display reference with a symbol and a color.
    /// </summary>
    public class Reference : Entity
    {
        /// <summary>
        /// Nombre de la referencia
        /// </summary>
        [DataMember]
        new public string Description { get; set; }

        /// <summary>
        /// Simbolo a Mostrar HEX
        /// </summary>
        [DataMember]
        public string Symbol { get; set; }

        [DataMember]
        public string Color { get; set; }
    }
}
