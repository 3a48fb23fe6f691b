/*
 * Maps a voucher received as JSON, with each property bound to a camel-case name. The responsible
 * person arrives flattened into an optional id plus name and last name. The voucher type arrives
 * as a name plus its first parameter instead of a nested object. WorkRequestId refers to a work
 * request by its number.
 */
using System;
using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Voucher
{
    public class VoucherGetDto
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("number")]
        public int Number { get; set; }

        [JsonPropertyName("createdDate")]
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// Nullable, so a JSON null here deserializes as null instead of failing, as it would for a
        /// plain int.
        /// </summary>
        [JsonPropertyName("responsibleId")]
        public int? ResponsibleId { get; set; }

        [JsonPropertyName("responsibleName")]
        public string ResponsibleName { get; set; }

        [JsonPropertyName("responsibleLastname")]
        public string ResponsibleLastname { get; set; }

        [JsonPropertyName("voucherType")]
        public string VoucherType { get; set; }

        /// <summary>
        /// VoucherListItem has a property with the same name, whose exact value "PRI" turns its
        /// ShowAuthorization on.
        /// </summary>
        [JsonPropertyName("voucherTypeParameter1")]
        public string VoucherTypeParameter1 { get; set; }

        [JsonPropertyName("authorization")]
        public bool? Authorization { get; set; }

        [JsonPropertyName("details")]
        public string Details { get; set; }

        [JsonPropertyName("totalCost")]
        public double TotalCost { get; set; }

        [JsonPropertyName("currencySymbol")]
        public string CurrencySymbol { get; set; }

        [JsonPropertyName("workRequestId")]
        public int WorkRequestId { get; set; }
    }
}
