using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;
using Syletix.Claims.Core.Infrastructure.Services.Models.FieldConfiguration;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.CustomField
{
    /// <summary>
    /// DTO object that represents a CustomField
    /// </summary>
    public class CustomFieldDto
    {
        /// <summary>
        /// Gets or sets the field id
        /// </summary>
        public int Field { get; set; }

        /// <summary>
        /// Gets or sets the field type
        /// </summary>
        public FieldType FieldType { get; set; }

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the value intermediate value 1
        /// </summary>
        public string IntermediateValue1 { get; set; }

        /// <summary>
        /// Gets or sets the value intermediate value 2
        /// </summary>
        public string IntermediateValue2 { get; set; }

        /// <summary>
        /// Gets or sets the value values
        /// </summary>
        public IList<EntityDto> Values { get; set; }

        /// <summary>
        /// Configure the data
        /// </summary>
        /// <returns>this</returns>
        public CustomFieldDto Configure()
        {
            // Only Date, DateTime, SelectMultiple and Boolean are converted; any other field type
            // keeps Value as received.
            if (FieldType == FieldType.Date || FieldType == FieldType.DateTime)
            {
                // Stored values must match "yyyy-MM-dd HH:mm:ss:fff" exactly or ParseExact throws.
                // A null or empty Value leaves both intermediate values untouched.
                DateTime? value = string.IsNullOrEmpty(Value) ? (DateTime?)null : DateTime.ParseExact(Value, "yyyy-MM-dd HH:mm:ss:fff", CultureInfo.InvariantCulture);

                if (value.HasValue)
                {
                    IntermediateValue1 = value.Value.ToString("dd/MM/yyy", CultureInfo.InvariantCulture);

                    // Only DateTime fields get a time part. Date fields leave IntermediateValue2
                    // as it was.
                    if (FieldType == FieldType.DateTime)
                        IntermediateValue2 = value.Value.ToString("HH:mm", CultureInfo.InvariantCulture);
                }
            }
            else if (FieldType == FieldType.SelectMultiple)
            {
                // Each ';'-separated piece becomes one entry, with the text reused as its
                // description and its hash code as the id. An empty Value gives a null list, not
                // an empty one.
                Values = !string.IsNullOrEmpty(Value) ? Value.Split(';').Select(v => new EntityDto { Id = v.GetHashCode(), Description = v }).ToList() : null;
            }
            else if (FieldType == FieldType.Boolean)
            {
                // Empty, null or any casing of "false" becomes "false"; every other text becomes
                // "true".
                Value = string.IsNullOrEmpty(Value) || string.Compare(Value, "false", true) == 0 ? "false" : "true";
            }

            return this;
        }

        /// <summary>
        /// Construct the value
        /// </summary>
        /// <returns>this</returns>
        public CustomFieldDto ConstructValue()
        {
            // This reverses Configure, rebuilding Value in the stored "yyyy-MM-dd HH:mm:ss:fff"
            // form. If the needed intermediate values are empty, Value is left unchanged.
            if (FieldType == FieldType.Date && !string.IsNullOrEmpty(IntermediateValue1))
            {
                DateTime value = DateTime.ParseExact(IntermediateValue1, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                Value = value.ToString("yyyy-MM-dd HH:mm:ss:fff", CultureInfo.InvariantCulture);
            }
            else if (FieldType == FieldType.DateTime && !string.IsNullOrEmpty(IntermediateValue1) && !string.IsNullOrEmpty(IntermediateValue2))
            {
                // Date and time are joined with one space, e.g. "05/03/2024" and "14:30" give
                // 2024-03-05 14:30:00.000.
                DateTime value = DateTime.ParseExact($"{IntermediateValue1} {IntermediateValue2}", "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture);
                Value = value.ToString("yyyy-MM-dd HH:mm:ss:fff", CultureInfo.InvariantCulture);
            }
            else if (FieldType == FieldType.SelectMultiple && Values != null)
            {
                // Entries are joined by description with ';', the same separator Configure splits
                // on. A description that contains ';' would come back as two entries.
                Value = string.Join(";", Values.Select(v => v.Description));
            }

            return this;
        }
    }
}
