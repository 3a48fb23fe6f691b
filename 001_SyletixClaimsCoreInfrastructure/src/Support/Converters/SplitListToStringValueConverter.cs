/*
 * Binding converter that turns a list of entities into one comma-separated line of their
 * descriptions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;
using MvvmCross.Converters;

namespace Syletix.Claims.Core.Infrastructure.Support.Converters
{
    public class SplitListToStringValueConverter : MvxValueConverter<IList<EntityDto>, string>
    {
        protected override string Convert(IList<EntityDto> value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value == null || !value.Any())
            {
                return "";
            }

            // Descriptions "A" and "B" give "A, B"; a null description becomes an empty entry,
            // since string.Join treats null elements as empty.
            return string.Join(", ", value.Select(x => x.Description));
        }
    }
}
