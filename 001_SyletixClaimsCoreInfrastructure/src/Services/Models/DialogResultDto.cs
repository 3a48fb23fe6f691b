namespace Syletix.Claims.Core.Infrastructure.Services.Models
{
    /// <summary>
    /// What a picker closes with; a plain close gives no result object at all.
    /// </summary>
    public class DialogResultDto<T>
    {
        public T Result { get; set; }
    }
}
