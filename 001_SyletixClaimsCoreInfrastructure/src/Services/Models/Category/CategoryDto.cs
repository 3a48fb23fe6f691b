using Syletix.Claims.Core.Infrastructure.Services.Models.Layout;
using Syletix.Claims.Core.Infrastructure.Services.Models.Parameter;
using System;
using System.Collections.Generic;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Category
{
    /// <summary>
    /// DTO object that represents a Category
    /// </summary>
    public class CategoryDto : ITreeNode<CategoryDto>
    {
        /// <summary>
        /// Gets or sets the id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the parent
        /// </summary>
        public Guid Parent { get; set; }

        /// <summary>
        /// Gets or sets the order
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the is container
        /// </summary>
        public bool IsContainer { get; set; }

        /// <summary>
        /// Gets or sets the link
        /// </summary>
        public string Link { get; set; }

        /// <summary>
        /// Gets or sets the is link
        /// </summary>
        public bool IsLink { get; set; }

        /// <summary>
        /// Gets or sets the inclusive user group
        /// </summary>
        public bool InclusiveUserGroup { get; set; }

        /// <summary>
        /// Gets or sets the inclusive equipment type
        /// </summary>
        public bool InclusiveEquipmentType { get; set; }

        /// <summary>
        /// Gets or sets the show alarm
        /// </summary>
        public bool ShowAlarm { get; set; }

        /// <summary>
        /// Gets or sets the children
        /// </summary>
        public IList<CategoryDto> Children { get; set; }

        /// <summary>
        /// Gets or sets the layout
        /// </summary>
        public IList<LayoutDto> Layout { get; set; }

        /// <summary>
        /// Gets or sets the asset types
        /// </summary>
        public IList<ParameterDto> AssetTypes { get; set; }

        /// <summary>
        /// Gets or sets the urgency levels
        /// </summary>
        public IList<ParameterDto> UrgencyLevels { get; set; }

        /// <summary>
        /// Gets or sets the Projects
        /// </summary>
        public IList<ParameterDto> Projects { get; set; }

        /// <summary>
        /// Gets or sets the icon
        /// </summary>
        public string IconName { get; set; }

        /// <summary>
        /// Gets or sets the icon data
        /// </summary>
        public byte[] IconData { get; set; }

        /// <summary>
        /// Gets or sets the disabled
        /// </summary>
        public bool Disabled { get; set; }

    }
}
