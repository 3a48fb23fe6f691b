using System.Drawing;

namespace Syletix.Claims.Core.Infrastructure.Services.Models
{
    /// <summary>
    /// One legend entry: a state's description, its letter and its colour.
    /// </summary>
    public class ReferenceDto
    {
        public string Description { get; set; }

        public string Symbol { get; set; }

        public Color Color { get; set; }
    }
}
