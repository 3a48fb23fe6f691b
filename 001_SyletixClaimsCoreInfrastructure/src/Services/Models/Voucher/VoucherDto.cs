/*
 * Holds a voucher in display-ready form. The type is a parameter model, the responsible person and
 * cost center are plain text, and the total cost comes paired with its currency symbol.
 */
using System;

using Syletix.Claims.Core.Infrastructure.Services.Models.Parameter;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Voucher
{
    public class VoucherDto
    {
        public int Id { get; set; }
        public int VoucherId { get; set; }
        public int Number { get; set; }
        public string Responsible { get; set; }
        public string CostCenter { get; set; }
        public ParameterDto Type { get; set; }
        public DateTime CreatedDate { get; set; }
        public string AuthorizationType { get; set; }
        /// <summary>
        /// Nullable, so null, true and false are three distinct values rather than being collapsed
        /// into a plain bool.
        /// </summary>
        public bool? Authorization { get; set; }
        public string AuthorizeObservations { get; set; }
        public double TotalCost { get; set; }
        public string CurrencySymbol { get; set; }
        public string Details { get; set; }
    }
}
