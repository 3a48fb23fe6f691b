using SQLite;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    /// <summary>
    /// Access flags for one menu option, chosen by OptionId.
    /// </summary>
    public class Permission : Entity
    {
        /// <summary>
        /// Permiso de vista
        /// </summary>
        [DataMember]
        public bool View { get; set; }

        /// <summary>
        /// Permiso de edición
        /// </summary>
        [DataMember]
        public bool Edit { get; set; }

        /// <summary>
        /// Permiso para registrar información
        /// </summary>
        [DataMember]
        public bool Create { get; set; }

        /// <summary>
        /// Permiso para eliminar la información registrada
        /// </summary>
        [DataMember]
        public bool Delete { get; set; }

        /// <summary>
        /// Id de la opción del menú
        /// </summary>
        [DataMember]
        public int OptionId { get; set; }
    }
}
