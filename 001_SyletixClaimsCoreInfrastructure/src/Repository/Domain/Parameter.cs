/*
 * Catalog row that extends Entity with a Type string, a TypeId string, five generic string
 * parameters and an IsDefault flag.
 */
using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using SQLite;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    public class Parameter : Entity
    {
        /// <summary>
        /// Reason | WorkType | Priority | UrgencyLevel | OperationType | Shift | AccordanceType | VoucherType
        /// </summary>
        [DataMember]
        public string Type { get; set; }

        /// <summary>
        /// Stored as a string, not an int like the inherited Id.
        /// </summary>
        [DataMember]
        public string TypeId { get; set; }

        /// <summary>
        /// Parameter1 to Parameter5 are free strings with no typing, so callers must interpret
        /// them.
        /// </summary>
        [DataMember]
        public string Parameter1 { get; set; }

        [DataMember]
        public string Parameter2 { get; set; }

        [DataMember]
        public string Parameter3 { get; set; }

        [DataMember]
        public string Parameter4 { get; set; }

        [DataMember]
        public string Parameter5 { get; set; }

        [DataMember]
        public bool IsDefault { get; set; }
    }
}
