/*
 * Converts work request vouchers from the fetched DTO into the domain entity, then into three
 * outgoing shapes: a detail DTO, a list item and a post payload. The entity keeps two identifiers.
 * VoucherId holds the id from the fetched DTO and is what the post payload sends. Id is not set by
 * MapToDomain. Imported vouchers start in the Synchronized state, and list items show that state.
 */
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Services.Models.Parameter;
using Syletix.Claims.Core.Infrastructure.Services.Models.Voucher;

namespace Syletix.Claims.Core.Infrastructure.Services.Mapping
{
    public static class VoucherMapping
    {
        public static WorkRequestVoucher MapToDomain(this VoucherGetDto voucher)
        {
            return new WorkRequestVoucher()
            {
                VoucherId = voucher.Id,
                Number = voucher.Number,
                CreatedDate = voucher.CreatedDate,
                WorkRequestId = voucher.WorkRequestId,
                ResponsibleId = voucher.ResponsibleId,
                ResponsibleLastname = voucher.ResponsibleLastname,
                ResponsibleName = voucher.ResponsibleName,
                VoucherType = voucher.VoucherType,
                VoucherTypeParameter1 = voucher.VoucherTypeParameter1,
                Authorization = voucher.Authorization,
                AuthorizationDetails = voucher.Details,
                TotalCost = voucher.TotalCost,
                CurrencySymbol = voucher.CurrencySymbol,
                State = SynchronizationState.Synchronized
            };
        }

        public static VoucherDto MapToDto(this WorkRequestVoucher voucher)
        {
            if (voucher == null)
            {
                return null;
            }

            return new VoucherDto()
            {
                Id = voucher.Id,
                VoucherId = voucher.VoucherId,
                CreatedDate = voucher.CreatedDate,
                Number = voucher.Number,
                Responsible = voucher.ResponsibleLastname + ", " + voucher.ResponsibleName,
                Type = new ParameterDto
                {
                    Description = voucher.VoucherType,
                    Parameter1 = voucher.VoucherTypeParameter1
                },
                TotalCost = voucher.TotalCost,
                CurrencySymbol = voucher.CurrencySymbol,
                Authorization = voucher.Authorization,
                AuthorizeObservations = voucher.AuthorizationDetails
            };
        }

        /// <summary>
        /// Sends VoucherId rather than Id, together with the authorization decision and its
        /// details; there is no null check.
        /// </summary>
        public static VoucherPostDto MapToPostDto(this WorkRequestVoucher voucher)
        {
            return new VoucherPostDto()
            {
                Id = voucher.VoucherId,
                Authorize = voucher.Authorization.Value,
                Details = voucher.AuthorizationDetails
            };
        }
        /// <summary>
        /// Unlike the detail DTO, the list item keeps the type description and parameter flat and
        /// adds the synchronization state.
        /// </summary>
        public static VoucherListItem MapToListItem(this WorkRequestVoucher voucher)
        {
            if (voucher == null)
            {
                return null;
            }

            return new VoucherListItem()
            {
                Id = voucher.Id,
                CreatedDate = voucher.CreatedDate,
                Number = voucher.Number,
                Responsible = voucher.ResponsibleLastname + ", " + voucher.ResponsibleName,
                VoucherType = voucher.VoucherType,
                VoucherTypeParameter1 = voucher.VoucherTypeParameter1,
                Authorization = voucher.Authorization,
                SynchronizationState = voucher.State,
                Details = voucher.AuthorizationDetails
            };
        }
    }

}
