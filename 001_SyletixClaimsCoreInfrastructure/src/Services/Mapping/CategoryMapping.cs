using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Services.Models.Category;

namespace Syletix.Claims.Core.Infrastructure.Services.Mapping
{
    /// <summary>
    /// Mapping
    /// </summary>
    public static class CategoryMapping
    {
        /// <summary>
        /// Maps the category to domain object
        /// </summary>
        /// <param name="category">the category to map</param>
        /// <returns>the mapped category</returns>
        public static Category MapToDomain(this CategoryGetDto category)
        {
            // Details and children are not mapped here; details go through MapToDetailDomain
            // separately.
            return new Category
            {
                Id = category.Id,
                Parent = category.Parent,
                Description = category.Description,
                Order = category.Order,
                IsContainer = category.IsContainer,
                IsLink = category.IsLink,
                Link = category.Link,
                InclusiveUserGroup = category.InclusiveUserGroup,
                InclusiveEquipmentType = category.InclusiveEquipmentType,
                ShowAlarm = category.ShowAlarm,
                Icon = category.Icon,
            };
        }

        /// <summary>
        /// Maps the category to dto object
        /// </summary>
        /// <param name="category">the category to map</param>
        /// <returns>the mapped category</returns>
        public static CategoryDto MapToDto(this Category category)
        {
            // The stored icon bytes go into IconData. IconName, Children, Layout and the parameter
            // lists are left for callers to fill in.
            return new CategoryDto
            {
                Id = category.Id,
                Parent = category.Parent,
                Description = category.Description,
                Order = category.Order,
                IsContainer = category.IsContainer,
                IsLink = category.IsLink,
                Link = category.Link,
                InclusiveUserGroup = category.InclusiveUserGroup,
                InclusiveEquipmentType = category.InclusiveEquipmentType,
                ShowAlarm = category.ShowAlarm,
                IconData = category.Icon,
            };
        }

        /// <summary>
        /// Maps the category detail to domain object
        /// </summary>
        /// <param name="detail">the detail to map</param>
        /// <returns>the mapped detail</returns>
        public static CategoryDetail MapToDetailDomain(this CategoryDetailGetDto detail)
        {
            // Ids is kept as a single string exactly as the server sent it.
            return new CategoryDetail
            {
                CategoryId = detail.CategoryId,
                Type = detail.Type,
                Ids = detail.Ids,
            };
        }

        /// <summary>
        /// Maps the category detail dto object
        /// </summary>
        /// <param name="detail">the detail to map</param>
        /// <returns>the mapped detail</returns>
        public static CategoryDetailDto MapToDetailDto(this CategoryDetail detail)
        {
            // CategoryId is dropped because the screen object sits under its category already.
            return new CategoryDetailDto
            {
                Type = detail.Type,
                Ids = detail.Ids,
            };
        }
    }
}
