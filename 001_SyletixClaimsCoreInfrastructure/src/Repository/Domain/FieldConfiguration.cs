/*
 * SQLite row describing a form field: its label, option menu, optional custom field and type,
 * option text, optional category, and whether it can be viewed or edited or must be filled.
 */
using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using SQLite;
using System;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    public class FieldConfiguration : IEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [DataMember]
        public int Field { get; set; }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public int OptionMenu { get; set; }

        [DataMember]
        public int? CustomField { get; set; }

        [DataMember]
        public int? Type { get; set; }

        [DataMember]
        public string Options { get; set; }

        /// <summary>
        /// Nullable, so a configuration need not be tied to any category.
        /// </summary>
        [DataMember]
        public Guid? CategoryId { get; set; }

        [DataMember]
        public bool CanView { get; set; }

        [DataMember]
        public bool CanEdit { get; set; }

        [DataMember]
        public bool Required { get; set; }
    }
}
