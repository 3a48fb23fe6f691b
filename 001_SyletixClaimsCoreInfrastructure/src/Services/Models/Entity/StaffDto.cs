/*
 * Adds names, a specialty and a supplier to the entity model.
 */
using System;
using Syletix.Claims.Core.Infrastructure.Services.Models.Parameter;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Entity
{
    public class StaffDto : EntityDto
    {
        /// <summary>
        /// A fresh Guid per construction; Clone copies it, so a clone shares its source's value.
        /// </summary>
        public Guid Guid { get; } = Guid.NewGuid();

        public string Names { get; set; }
        public string LastName { get; set; }
        public ParameterDto Specialty { get; set; }

        public EntityDto Supplier { get; set; }

    }
}
