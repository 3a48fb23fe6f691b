namespace Syletix.Claims.Core.Infrastructure.Services.Models.Category
{
    /// <summary>
    /// Category Detail Dto
    /// </summary>
    public class CategoryDetailDto
    {
        /// <summary>
        /// Gets or sets the type
        /// </summary>
        public string Type { get; set; }
        
        /// <summary>
        /// Gets or sets the Ids
        /// </summary>
        public string Ids { get; set; }

    }
}
