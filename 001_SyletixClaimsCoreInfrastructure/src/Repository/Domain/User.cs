using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using SQLite;
using System;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    /// <summary>
    /// Signed-in user with group, flags and employee data copied in, so they can be read offline.
    /// </summary>
    public class User : IEntity
    {
        /// <summary>
        /// Id del usuario
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; }

        /// <summary>
        /// Usuario
        /// </summary>
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// Id del grupo de usuarios
        /// </summary>
        [DataMember]
        public int GroupId { get; set; }

        /// <summary>
        /// Nombre del grupo de usuarios
        /// </summary>
        [DataMember]
        public string Group { get; set; }

        /// <summary>
        /// Fecha de creación del usuario
        /// </summary>
        [DataMember]
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// Fecha de borrado
        /// </summary>
        [DataMember]
        public DateTime? DeletedDate { get; set; }

        /// <summary>
        /// Permiso para aprobar las solicitudes de servicio
        /// </summary>
        [DataMember]
        public bool CanAuthorizeRequest { get; set; }

        /// <summary>
        /// Permiso para aprobar las requisiciones de material
        /// </summary>
        [DataMember]
        public bool CanAuthorizeVoucher { get; set; }

        /// <summary>
        /// Permiso para generar ordenes de trabajo
        /// </summary>
        [DataMember]
        public bool CanGenerateWorkOrder { get; set; }

        /// <summary>
        /// Permiso para generar ordenes de trabajo internas
        /// </summary>
        [DataMember]
        public bool CanGenerateInternalWorkOrder { get; set; }

        /// <summary>
        /// Permiso para generar ordenes de trabajo externas
        /// </summary>
        [DataMember]
        public bool CanGenerateExternalWorkOrder { get; set; }

        /// <summary>
        /// Puede autorizar costos internos de la orden de trabajo
        /// </summary>
        [DataMember]
        public bool CanAuthorizeInternalBudget { get; set; }

        /// <summary>
        /// Nombre del empresa
        /// </summary>
        [DataMember]
        public string Enterprise { get; set; }

        /// <summary>
        /// Id del layout asignado
        /// </summary>
        [DataMember]
        public Guid? LayoutId { get; set; }

        /// <summary>
        ///  Imagen del perfil del usuario
        /// </summary>
        [DataMember]
        public byte[] ProfilePicture { get; set; }

        /// <summary>
        /// Si es administrador pregunta por Email
        /// </summary>
        [DataMember]
        public bool IsAdministrator { get; set; }

        /// <summary>
        /// Id del empleado
        /// </summary>
        [DataMember]
        public int StaffId { get; set; }

        /// <summary>
        /// Apelldio del empleado
        /// </summary>
        [DataMember]
        public string StaffLastname { get; set; }


        /// <summary>
        /// First names of the linked employee.
        /// </summary>
        [DataMember]
        public string StaffNames { get; set; }

        /// <summary>
        /// Id de la especialidad del empleado
        /// </summary>
        [DataMember]
        public int StaffSpecialtyId { get; set; }


        [DataMember]
        public string StaffSpecialty { get; set; }
    }
}
