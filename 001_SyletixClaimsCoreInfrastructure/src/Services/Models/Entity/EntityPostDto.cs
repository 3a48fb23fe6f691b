/*
 * Sends just an entity's id.
 */
using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Entity
{
    public class EntityPostDto
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        /// <summary>
        /// Lets the object be built without an id, for example by a deserializer or an object
        /// initializer.
        /// </summary>
        public EntityPostDto()
        {            
        }

        public EntityPostDto(int id) 
        {
            Id = id;
        }
    }
}
