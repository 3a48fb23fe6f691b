/*
 * List row contract: an int id, a number string, and swipe and selection flags, where
 * CanBeSelected is read-only.
 */
namespace Syletix.Claims.Core.Infrastructure.Services.Models
{
    public interface IListItem
    {
        int Id { get; set; }

        string NumberString { get; }

        bool CanBeSwiped { get; set; }

        bool CurrentlySelected { get; set; }

        bool Selected { get; set; }

        bool CanBeSelected { get; }
    }
}
