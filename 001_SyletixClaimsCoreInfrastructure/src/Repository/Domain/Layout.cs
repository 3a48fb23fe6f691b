using SQLite;
using System;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    /// <summary>
    /// Layout hierarchy node. Parent links the levels and Path holds the chain of descriptions.
    /// </summary>
    public class Layout : Entity
    {
        /// <summary>
        /// Id del Layout
        /// </summary>
        [PrimaryKey]
        new public Guid Id { get; set; }

        /// <summary>
        /// Id de la jerarquia padre
        /// </summary>
        [DataMember]
        public Guid Parent { get; set; }

        /// <summary>
        /// Nivel de jerarquia 0|1|2|3|4|5 
        /// </summary>
        [DataMember]
        public int Level { get; set; }

        /// <summary>
        /// Orden de ubicación
        /// </summary>
        [DataMember]
        public int Sequence { get; set; }

        /// <summary>
        /// Ruta de la jerarquia [ Multiples Layout.Description ]
        /// </summary>
        [DataMember]
        public string Path { get; set; }
    }
}
