/*
 * Parameter entity with a parameter type, five string values, a deleted date and a default flag.
 */
using System;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Parameter
{
    public class ParameterDto : EntityDto
    {
        /// <summary>
        /// Hides the base Type; code holding the object as EntityDto reads the base's Type instead.
        /// </summary>
        public ParameterTypeDto Type { get; set; }
        public string Parameter1 { get; set; }
        public string Parameter2 { get; set; }
        public string Parameter3 { get; set; }
        public string Parameter4 { get; set; }
        public string Parameter5 { get; set; }
        public DateTime? DeletedDate { get; set; }
        public bool IsDefault { get; set; }

        public ParameterDto()
        {            
        }

        /// <summary>
        /// Copies only Id and Description; all other members keep their defaults.
        /// </summary>
        public ParameterDto(EntityDto entityDto)
        {
            Id = entityDto.Id;
            Description = entityDto.Description;
        }
    }
}
