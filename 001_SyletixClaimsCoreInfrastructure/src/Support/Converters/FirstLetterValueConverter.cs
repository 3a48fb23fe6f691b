/*
 * Binding converter that reduces a string to its first character.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace Syletix.Claims.Core.Infrastructure.Support.Converters
{
    public class FirstLetterValueConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            // Guard keeps value[0] from throwing; null and empty input both map to an empty
            // string.
            if(string.IsNullOrEmpty(value))
            {
                return "";
            }

            return value[0].ToString();
        }
    }
}
