/*
 * Describes how one form field is shown: its label, the menu it belongs to, its type and choices,
 * view and edit rights, whether it is required, and its category.
 */
using System;
using Syletix.Claims.Core.Infrastructure.Services.Models.Category;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;
using System.Collections.Generic;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.FieldConfiguration
{
    public class FieldConfigurationDto
    {
        public Option Field { get; set; }
        public string Label { get; set; }
        public OptionMenu OptionMenu { get; set; }
        public int? CustomField { get; set; }
        public FieldType Type { get; set; }
        /// <summary>
        /// Resolved entity choices, where FieldConfigurationGetDto holds them as a single string.
        /// </summary>
        public IList<EntityDto> Options { get; set; }
        public bool CanView { get; set; }
        public bool CanEdit { get; set; }
        public bool Required { get; set; }
        public CategoryDto Category { get; set; }
    }
}
