/*
 * Formats DateTime values as localized relative or short labels measured against the device's
 * local clock, and splits a fractional hour count into hours and minutes. The relative formatters
 * read DateTime.Now on each call. They choose an AppResources string by comparing calendar fields
 * first and elapsed-time components second. GetTime, GetHours and GetMinutes share the same
 * rounding and carry steps, so GetTime's text agrees with GetHours and GetMinutes for non-negative
 * input.
 */
using Syletix.Claims.Core.Infrastructure.Localization;
using System;

namespace Syletix.Claims.Core.FwkMobile.Support
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Picks the coarsest unit that still differs: the same calendar day gives seconds, minutes
        /// or hours ago; another day of this month gives weekday, day and time; another month of
        /// this year gives month name, day and time; any other year falls back to the default
        /// ToString.
        /// </summary>
        public static string ToRelativeFormat(this DateTime dateTime)
        {
            var currentDateTime = DateTime.Now;
            // TimeSpan.Hours, Minutes and Seconds are components, not totals, so 1 h 5 min ago
            // gives Hours 1 and Minutes 5 and the hour branch is taken.
            var differenceInDateTime = currentDateTime - dateTime;

            if (currentDateTime.Year == dateTime.Year)
            {
                if (currentDateTime.Month == dateTime.Month)
                {
                    if (currentDateTime.Day == dateTime.Day && differenceInDateTime.Hours < 24)
                    {
                        if (differenceInDateTime.Hours < 1)
                        {
                            if (differenceInDateTime.Minutes < 1)
                            {
                                // For example, 45 seconds ago gives Minutes 0 and Seconds 45, so
                                // SecondsAgo is formatted with 45; one second or less gives
                                // JustNow.
                                if (differenceInDateTime.Seconds <= 1)
                                {
                                    return AppResources.JustNow;
                                }

                                return string.Format(AppResources.SecondsAgo, differenceInDateTime.Seconds);
                            }
                            else
                            {
                                // Singular and plural use separate resources; 90 seconds ago gives
                                // Minutes 1 and therefore MinuteAgo.
                                if (differenceInDateTime.Minutes == 1)
                                {
                                    return string.Format(AppResources.MinuteAgo, differenceInDateTime.Minutes);
                                }

                                return string.Format(AppResources.MinutesAgo, differenceInDateTime.Minutes);
                            }
                        }
                        else
                        {
                            if (differenceInDateTime.Hours == 1)
                            {
                                return string.Format(AppResources.HourAgo, differenceInDateTime.Hours);
                            }

                            return string.Format(AppResources.HoursAgo, differenceInDateTime.Hours);
                        }
                    }

                    return string.Format(AppResources.DateInSameMonth, dateTime.ToString("dddd"), dateTime.Day, dateTime.ToShortTimeString());
                }

                // The third format argument is an empty string, so whatever that placeholder holds
                // in the resource renders as nothing.
                return string.Format(AppResources.DateInSameYear, dateTime.ToString("MMMM"), dateTime.Day, string.Empty, dateTime.ToShortTimeString());
            }

            return dateTime.ToString();
        }

        /// <summary>
        /// Today's dates show only 24-hour time, other dates this year show day and abbreviated
        /// month (e.g. 5 Mar), and older ones show the full date; month names and the '/' separator
        /// follow the current culture.
        /// </summary>
        public static string ToShortRelativeFormat(this DateTime dateTime)
        {
            var currentDateTime = DateTime.Now;

            if (currentDateTime.Year == dateTime.Year)
            {
                if (currentDateTime.Month == dateTime.Month && currentDateTime.Day == dateTime.Day)
                    return dateTime.ToString("HH:mm");

                return dateTime.ToString("d MMM");
            }

            return dateTime.ToString("dd/MM/yyyy");
        }

        /// <summary>
        /// Converts decimal hours to an h:mm string: 2.5 gives 2:30, and -1.5 gives hours -1 and
        /// minutes -30, which becomes -1:30 once the sign is pulled out.
        /// </summary>
        public static string GetTime(this Double time)
        {
            var signo = "";
            var hours = Math.Truncate(time);
            Double minutes = 0;

            if (time >= 1 || time * -1 >= 1)
            {
                // Math.Round defaults to banker's rounding, so an exact half minute rounds to the
                // even value.
                minutes = Math.Round((time - Math.Truncate(time)) * 60);
            }
            else
            {
                minutes = Math.Round(time * 60);
            }

            // Rounding can reach 60: 1.999 gives 59.94, which rounds to 60 and is carried so the
            // result is 2:00.
            if (minutes >= 60)
            {
                minutes = minutes - 60;
                hours = hours + 1;
            }

            if (minutes < 0)
            {
                minutes = minutes * -1;
                signo = "-";
            }

            // Both magnitudes are made positive, and a single leading minus is emitted if either
            // part was negative.
            if (hours < 0)
            {
                hours = hours * -1;
                signo = "-";
            }

            return signo + hours.ToString() + ":" + minutes.ToString("00");
        }
        /// <summary>
        /// Returns the whole-hour part with the same carry as GetTime, so 1.999 returns 2.
        /// </summary>
        public static Double GetHours(this Double time)
        {
            var hours = Math.Truncate(time);
            Double minutes = 0;

            if (time >= 1)
            {
                minutes = Math.Round((time - Math.Truncate(time)) * 60);
            }
            else
            {
                minutes = Math.Round(time * 60);
            }

            if (minutes >= 60)
            {
                minutes = minutes - 60;
                hours = hours + 1;
            }

            return hours;
        }
        /// <summary>
        /// Returns the minute part with the carry removed, so 1.999 returns 0 and 2.5 returns 30.
        /// </summary>
        public static Double GetMinutes(this Double time)
        {
            Double minutes = 0;

            if (time >= 1)
            {
                minutes = Math.Round((time - Math.Truncate(time)) * 60);
            }
            else
            {
                minutes = Math.Round(time * 60);
            }

            if (minutes >= 60)
            {
                minutes = minutes - 60;
            }
          
            return minutes;
        }
    }
}
