/*
 * SQLite row holding one custom field value as a string for an entity. The value is tied to option
 * menu, field and field type integers, and Id is assigned locally on insert.
 */
using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using SQLite;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    public class CustomField : IEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [DataMember]
        public int EntityId { get; set; }

        [DataMember]
        public int OptionMenu { get; set; }

        [DataMember]
        public int Field { get; set; }

        [DataMember]
        public int FieldType { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
