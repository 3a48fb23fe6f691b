using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using SQLite;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    /// <summary>
    /// Alarm contact for a request.
    /// </summary>
    public class WorkRequestAlarm : IEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [DataMember]
        public int WorkRequestId { get; set; }

        /// <summary>
        /// Nombre del usuario que quiere notificarse
        /// </summary>
        [DataMember]
        public string User { get; set; }

        /// <summary>
        /// Número de usuario
        /// </summary>
        [DataMember]
        public int Number { get; set; }

        /// <summary>
        /// Número de teléfono que tiene registrado
        /// </summary>
        [DataMember]
        public string Phone { get; set; }

        /// <summary>
        /// acústica | luminosa
        /// </summary>
        [DataMember]
        public string Characteristic { get; set; }
    }
}
