/*
 * Field value kinds; DatePart and TimePart take negative values, set apart from None and the
 * positive kinds.
 */
namespace Syletix.Claims.Core.Infrastructure.Services.Models.FieldConfiguration
{
    public enum FieldType
    {
        None = 0,
        Boolean = 1,
        String = 2,
        Integer = 3,
        Double = 4,
        SelectMultiple = 5,
        Select = 6,
        DateTime = 7,
        Date = 8,
        DatePart = -7,
        TimePart = -8
    }
}
