using System;
using Syletix.Claims.Core.Infrastructure.Services.Models;

namespace Syletix.Claims.Core.Infrastructure.Services.Mapping
{
    /// <summary>
    /// Turns dates into the parts the server reads.
    /// </summary>
    public static class DateMapping
    {
        /// <summary>
        /// Keeps the date and the time to the second; the Kind of the value is not converted.
        /// </summary>
        public static DateDto MapToDateDtoWithTime(this DateTime date)
        {
            return new DateDto
            {
                Year = date.Year,
                Month = date.Month,
                Day = date.Day,
                Hour = date.Hour,
                Minute = date.Minute,
                Second = date.Second
            };
        }
    }
}
