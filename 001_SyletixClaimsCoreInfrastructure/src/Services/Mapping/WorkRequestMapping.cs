/*
 * Converts work requests between the server's transfer objects, the locally stored WorkRequest
 * record, and the detail and list models shown to the user. Records fetched from the server become
 * stored rows marked as synchronized. Stored rows become upload payloads, with their child
 * collections supplied by the caller. They also become detail models, taking child lists the
 * caller has already mapped, or list items carrying localized state text. A detail model maps back
 * to a stored row when edits are saved. Each id and description stored as two flat fields becomes
 * one nested object, and the reverse mapping flattens it again.
 */
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syletix.Claims.Core.Infrastructure.Services.Models.Category;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;
using Syletix.Claims.Core.Infrastructure.Services.Models.Layout;
using Syletix.Claims.Core.Infrastructure.Services.Models.Parameter;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;
using System;
using System.Linq;
using static Syletix.Claims.Core.Infrastructure.Localization.AppResources;

namespace Syletix.Claims.Core.Infrastructure.Services.Mapping
{
    /// <summary>
    /// Stateless extension methods. Every mapping except MapToListItem returns null when given
    /// null.
    /// </summary>
    public static class WorkRequestMapping
    {
        /// <summary>
        /// Flattens a record received from the server into the stored form, copying most fields one
        /// to one.
        /// </summary>
        public static WorkRequest MapToDomain(this WorkRequestGetDto workRequest)
        {
            if (workRequest == null)
            {
                return null;
            }

            // The server's State field feeds AdministrativeState, while the row's own State is set
            // to Synchronized because the data has just come from the server. CommentsSolution
            // arrives as several entries and is joined with the platform newline, so the entries
            // "a" and "b" are stored as "a", newline, "b".
            return new WorkRequest()
            {
                Id = workRequest.Id,
                Number = workRequest.Number,
                GenerateDate = workRequest.GenerationDate,
                RequiredDate = workRequest.RequiredDate,
                UrgencyLevelId = workRequest.UrgencyLevelId,
                UrgencyLevel = workRequest.UrgencyLevel,
                Observations = workRequest.Observations,
                WorkOrderId = workRequest.WorkOrderId,
                WorkOrderCloseDate = workRequest.WorkOrderCloseDate,
                Authorize = workRequest.Authorize,
                Parameter1Urgency = workRequest.Parameter1Urgency,
                Parameter3Urgency = workRequest.Parameter3Urgency,
                ProjectId = workRequest.ProjectId,
                Project = workRequest.Project,
                AssetId = workRequest.AssetId,
                Asset = workRequest.Asset,
                AssetKey = workRequest.AssetKey,
                AssetRecordReadings = workRequest.AssetRecordReadings,
                CreatedDate = workRequest.CreatedDate,
                DeletedDate = workRequest.DeletedDate,
                IsDeleted = workRequest.IsDeleted,
                LayoutId = workRequest.LayoutId,
                AttendantId = workRequest.AttendantId,
                AttendantLastName = workRequest.AttendantLastName,
                AttendantName = workRequest.AttendantName,
                StaffId = workRequest.StaffId,
                StaffName = workRequest.StaffName,
                StaffLastname = workRequest.StaffLastname,
                UserId = workRequest.UserId,
                ReadingId = workRequest.ReadingId,
                Reading = workRequest.Reading,
                CategoryId = workRequest.CategoryId,
                Category = workRequest.Category,
                Accordance = workRequest.Accordance,
                AccordanceRating = workRequest.AccordanceRating,
                AccordanceDetails = workRequest.AccordanceDetails,
                AccordanceTypeId = workRequest.AccordanceTypeId,
                AccordanceType = workRequest.AccordanceType,
                AdministrativeState = workRequest.State,
                AssociatedVoucherType = workRequest.AssociatedVoucherType,
                AssetStop = workRequest.AssetStop,
                CommentsSolution = string.Join(Environment.NewLine, workRequest.CommentsSolution),
                CanGenerateWO = workRequest.CanGenerateWO,
                State = SynchronizationState.Synchronized
            };
        }

        /// <summary>
        /// Builds the upload payload for one stored work request. The five collections are mapped
        /// with Select, so none of them may be null. Their items are converted only when the
        /// payload is enumerated, for example when it is serialized, not when this method returns.
        /// </summary>
        public static WorkRequestPostDto MapToPostDto(this WorkRequest workRequest,
                                                      System.Collections.Generic.IEnumerable<CustomField> customFields,
                                                      System.Collections.Generic.IEnumerable<Attachment> attachments,
                                                      System.Collections.Generic.IEnumerable<WorkRequestAlarm> alarms,
                                                      System.Collections.Generic.IEnumerable<WorkRequestVoucher> vouchers,
                                                      System.Collections.Generic.IEnumerable<WorkRequestAccordance> accordances)
        {
            if (workRequest == null)
            {
                return null;
            }

            // SyncState carries the local synchronization state as its integer value. The three
            // dates go through MapToDateDtoWithTime, and RequiredDate stays null when it is unset.
            // Urgency, project, layout and category references are sent only when their ids exist.
            // Asset and petitioner are always sent. When Accordance is set, AccordanceTypeId and
            // AccordanceRating must also hold values, because they are read by cast and by Value.
            // The list of accordances carries each ConfigurationId but no type. The single
            // accordance carries a type but no ConfigurationId.
            return new WorkRequestPostDto()
            {
                Id = workRequest.Id,
                Number = workRequest.Number,
                SyncState = (int)workRequest.State,
                CreatedDate = workRequest.CreatedDate.MapToDateDtoWithTime(),
                GeneratedDate = workRequest.GenerateDate.MapToDateDtoWithTime(),
                RequiredDate = workRequest.RequiredDate?.MapToDateDtoWithTime(),
                UrgencyLevel = workRequest.UrgencyLevelId == null ? null : new EntityPostDto() { Id = workRequest.UrgencyLevelId.Value },
                Observations = workRequest.Observations,
                WorkOrderId = workRequest.WorkOrderId,
                Project = workRequest.ProjectId == null ? null : new EntityPostDto { Id = workRequest.ProjectId.Value },
                Asset = new AssetPostDto { Id = workRequest.AssetId, Description = workRequest.Asset },
                Petitioner = new EntityPostDto() { Id = workRequest.StaffId },
                GUID = workRequest.Guid.ToString(),
                Layout = workRequest.LayoutId == null ? null : new LayoutPostDto { Id = workRequest.LayoutId.Value },
                Reading = workRequest.Reading,
                Authorize = workRequest.Authorize,
                Category = workRequest.CategoryId == null ? null : new CategoryPostDto { Id = workRequest.CategoryId.Value },
                Accordance = workRequest.Accordance == null ? null :
                    new WorkRequestAccordancePostDto()
                    {
                        Type = new EntityPostDto { Id = (int)workRequest.AccordanceTypeId },
                        Rating = workRequest.AccordanceRating.Value,
                        Details = workRequest.AccordanceDetails
                    },
                Accordances = accordances.Select(a => new WorkRequestAccordancePostDto
                {
                    Rating = a.Rating,
                    Details = a.Details,
                    ConfigurationId = a.ConfigurationId
                }),
                AssetStop = workRequest.AssetStop,
                Attachments = attachments.Select(x => AttachmentMapping.MapToPostDto(x)),
                CustomFields = customFields.Select(c => CustomFieldMapping.MapToPostDto(c)),
                Alarms = alarms.Select(a => WorkRequestAlarmMapping.MapToPostDto(a)),
                Vouchers = vouchers.Select(v => VoucherMapping.MapToPostDto(v))
            };
        }

        /// <summary>
        /// Builds the detail model from a stored row plus child data the caller has already loaded
        /// and mapped. The lists and the category are placed into the model as given, not copied or
        /// filtered.
        /// </summary>
        public static WorkRequestDto MapToDto(this WorkRequest workRequest,
                                              System.Collections.Generic.IList<Models.Attachment.AttachmentDto> attachments,
                                              System.Collections.Generic.IList<Models.CustomField.CustomFieldDto> customFields,
                                              System.Collections.Generic.IList<Models.Voucher.VoucherListItem> vouchers,
                                              Models.Category.CategoryDto category,
                                              System.Collections.Generic.IList<WorkRequestAlarmDto> alarms,
                                              System.Collections.Generic.IList<WorkRequestStateDto> states,
                                              System.Collections.Generic.IList<WorkRequestAccordanceDto> accordances)
        {
            if (workRequest == null)
            {
                return null;
            }

            // Each flat pair of id and description becomes a ParameterDto only when the id exists.
            // Asset and Staff are always built. Attendant is built only when AttendantId exists. A
            // person's Description joins last name and names with ", ", so "X" and "Y" give "X,
            // Y". A missing part simply becomes empty. When Accordance is set, AccordanceRating
            // and AccordanceTypeId must hold values. The stored integer state is cast to
            // WorkRequestAdministrativeState. An associated voucher is created only for a
            // non-empty type code, and that code goes into its type's Parameter1.
            return new WorkRequestDto()
            {
                Id = workRequest.Id,
                Number = workRequest.Number,
                GenerateDate = workRequest.GenerateDate,
                RequiredDate = workRequest.RequiredDate,
                UrgencyLevel = workRequest.UrgencyLevelId == null ? null :
                                new ParameterDto()
                                {
                                    Id = workRequest.UrgencyLevelId.Value,
                                    Description = workRequest.UrgencyLevel
                                },
                Observations = workRequest.Observations,
                WorkOrderId = workRequest.WorkOrderId,
                Authorize = workRequest.Authorize,
                Project = workRequest.ProjectId == null ? null :
                            new ParameterDto()
                            {
                                Id = workRequest.ProjectId.Value,
                                Description = workRequest.Project
                            },
                Asset = new AssetDto
                {
                    Id = workRequest.AssetId,
                    Description = workRequest.Asset,
                    Key = workRequest.AssetKey,
                    RecordReadings = workRequest.AssetRecordReadings
                },
                CreatedDate = workRequest.CreatedDate,
                DeletedDate = workRequest.DeletedDate,
                IsDeleted = workRequest.IsDeleted,
                Layout = workRequest.LayoutId == null ? null : new LayoutDto { Id = workRequest.LayoutId.Value },
                Attendant = workRequest.AttendantId == null ? null : new StaffDto()
                {
                    Id = workRequest.AttendantId.Value,
                    LastName = workRequest.AttendantLastName,
                    Names = workRequest.AttendantName,
                    Description = workRequest.AttendantLastName + ", " + workRequest.AttendantName
                },
                Staff = new StaffDto
                {
                    Id = workRequest.StaffId,
                    LastName = workRequest.StaffLastname,
                    Names = workRequest.StaffName,
                    Description = workRequest.StaffLastname + ", " + workRequest.StaffName
                },
                UserId = workRequest.UserId,
                ReadingId = workRequest.ReadingId,
                Reading = workRequest.Reading,
                Category = category,
                Accordance = workRequest.Accordance == null ? null :
                    new WorkRequestAccordanceDto()
                    {
                        Accordance = workRequest.Accordance.Value,
                        Rating = workRequest.AccordanceRating.Value,
                        Type = new ParameterDto()
                        {
                            Id = workRequest.AccordanceTypeId.Value,
                            Description = workRequest.AccordanceType
                        },
                        Details = workRequest.AccordanceDetails
                    },
                AdministrativeState = (WorkRequestAdministrativeState)workRequest.AdministrativeState,
                AssociatedVoucher = string.IsNullOrEmpty(workRequest.AssociatedVoucherType) ? null :
                                    new Models.Voucher.VoucherDto
                                    {
                                        Type = new ParameterDto { Parameter1 = workRequest.AssociatedVoucherType }
                                    },
                AssetStop = workRequest.AssetStop,
                CommentsSolution = workRequest.CommentsSolution,
                Vouchers = vouchers,
                Attachments = attachments,
                CustomFields = customFields,
                Alarms = alarms,
                States = states,
                Accordances = accordances
            };
        }

        /// <summary>
        /// Produces one row for the list view. There is no null check, so workRequest must not be
        /// null. labels is used only by the two attendant states in the switch below.
        /// </summary>
        public static WorkRequestListItem MapToListItem(this WorkRequest workRequest, LabelConfigurationDto labels)
        {
            // Stays empty when the stored state matches none of the cases below.
            var administrativeState = string.Empty;
            // Each state maps to its localized text from AppResources, which is imported
            // statically, so names such as Created refer to resource strings.
            switch ((WorkRequestAdministrativeState)workRequest.AdministrativeState)
            {
                case WorkRequestAdministrativeState.Created:
                    administrativeState = Created;
                    break;
                case WorkRequestAdministrativeState.InManagement:
                    administrativeState = InManagement;
                    break;
                case WorkRequestAdministrativeState.WithEstimatedPrice:
                    administrativeState = WithEstimatedPrice;
                    break;
                case WorkRequestAdministrativeState.WithRealPrice:
                    administrativeState = WithRealPrice;
                    break;
                case WorkRequestAdministrativeState.Authorized:
                    administrativeState = Authorized;
                    break;
                case WorkRequestAdministrativeState.NotAuthorized:
                    administrativeState = NotAuthorized;
                    break;
                case WorkRequestAdministrativeState.WithWorkOrder:
                    administrativeState = WithWorkOrder;
                    break;
                case WorkRequestAdministrativeState.WithPendingTasks:
                    administrativeState = WithPendingTasks;
                    break;
                case WorkRequestAdministrativeState.PendingAccordance:
                    administrativeState = PendingAccordance;
                    break;
                case WorkRequestAdministrativeState.WithClosedWorkOrder:
                    administrativeState = WithClosedWorkOrder;
                    break;
                case WorkRequestAdministrativeState.FinalizedAccording:
                    administrativeState = FinalizedAccording;
                    break;
                case WorkRequestAdministrativeState.Nullified:
                    administrativeState = Nullified;
                    break;
                case WorkRequestAdministrativeState.UpdatedBudget:
                    administrativeState = UpdatedBudget;
                    break;
                // This resource is a format string. The configured attendant label is inserted
                // into its placeholder.
                case WorkRequestAdministrativeState.AutomaticAttendantAssign:
                    administrativeState = string.Format(AutomaticAttendantAssign, labels.Attendant);
                    break;
                // Like the case above, this inserts the attendant label into the resource's format
                // placeholder.
                case WorkRequestAdministrativeState.AttendantReassignment:
                    administrativeState = string.Format(AttendantReassignment, labels.Attendant);
                    break;
                case WorkRequestAdministrativeState.PSNumberGeneration:
                    administrativeState = PSNumberGeneration;
                    break;
                case WorkRequestAdministrativeState.AssociatedVoucherGeneration:
                    administrativeState = AssociatedVoucherGeneration;
                    break;
                case WorkRequestAdministrativeState.UnrelatedFromWorkOrder:
                    administrativeState = UnrelatedFromWorkOrder;
                    break;
                case WorkRequestAdministrativeState.FinalizedNotAccording:
                    administrativeState = FinalizedNotAccording;
                    break;
            }

            // The list shows GenerateDate as CreatedDate, Observations as Details, and the
            // requester as "last name, name". HasClosedWorkOrder is true whenever a close date
            // exists. ToAuthorize needs all three conditions: an urgency parameter of "S" or "D",
            // no Authorize decision yet, and no linked work order. For example, urgency "S" with
            // Authorize null and no work order gives true. The same row with WorkOrderId 5 gives
            // false, and so does urgency "N".
            return new WorkRequestListItem()
            {
                Id = workRequest.Id,
                Guid = workRequest.Guid,
                UrgencyLevel = workRequest.UrgencyLevel,
                Asset = workRequest.Asset,
                AssetKey = workRequest.AssetKey,
                Details = workRequest.Observations,
                Number = workRequest.Number,
                CanCreateWorkOrder = workRequest.CanGenerateWO,
                CreatedDate = workRequest.GenerateDate,
                Requester = workRequest.StaffLastname + ", " + workRequest.StaffName,
                WorkOrderId = workRequest.WorkOrderId,
                HasClosedWorkOrder = workRequest.WorkOrderCloseDate.HasValue,
                SynchronizationState = workRequest.State,
                Accordance = workRequest.Accordance,
                ToAuthorize = ((workRequest.Parameter1Urgency == "S" || workRequest.Parameter1Urgency == "D") && workRequest.Authorize == null)
                                    && !workRequest.WorkOrderId.HasValue,
                Category = workRequest.Category,
                AssociatedVoucherType = workRequest.AssociatedVoucherType,
                AdministrativeState = administrativeState
            };
        }

        /// <summary>
        /// Flattens a detail model back into a stored row, as the reverse of MapToDto.
        /// </summary>
        public static WorkRequest MapToDomain(this WorkRequestDto workRequest)
        {
            if (workRequest == null)
            {
                return null;
            }

            // Asset and Staff are read without null checks, so both must be present. Accordance is
            // optional, but when it is present its Type must not be null. Parameter1Urgency comes
            // from the urgency's Parameter1. Guid, State, Parameter3Urgency, WorkOrderCloseDate
            // and AssetRecordReadings are not assigned here, so they keep the values the
            // WorkRequest constructor gives them. CanGenerateWO is always set to true, whatever
            // the model held.
            return new WorkRequest()
            {
                Id = workRequest.Id,
                Number = workRequest.Number,
                GenerateDate = workRequest.GenerateDate,
                RequiredDate = workRequest.RequiredDate,
                UrgencyLevelId = workRequest.UrgencyLevel?.Id,
                UrgencyLevel = workRequest.UrgencyLevel?.Description,
                Observations = workRequest.Observations,
                WorkOrderId = workRequest.WorkOrderId,
                Authorize = workRequest.Authorize,
                Parameter1Urgency = workRequest.UrgencyLevel?.Parameter1,

                ProjectId = workRequest.Project?.Id,
                Project = workRequest.Project?.Description,
                AssetId = workRequest.Asset.Id,
                Asset = workRequest.Asset.Description,
                AssetKey = workRequest.Asset.Key,
                CreatedDate = workRequest.CreatedDate,
                DeletedDate = workRequest.DeletedDate,
                IsDeleted = workRequest.IsDeleted,
                LayoutId = workRequest.Layout?.Id,
                AttendantId = workRequest.Attendant?.Id,
                AttendantLastName = workRequest.Attendant?.LastName,
                AttendantName = workRequest.Attendant?.Names,
                StaffId = workRequest.Staff.Id,
                StaffName = workRequest.Staff.Names,
                StaffLastname = workRequest.Staff.LastName,
                UserId = workRequest.UserId,
                ReadingId = workRequest.ReadingId,
                Reading = workRequest.Reading,

                CategoryId = workRequest.Category?.Id,
                Category = workRequest.Category?.Description,
                Accordance = workRequest.Accordance?.Accordance,
                AccordanceRating = workRequest.Accordance?.Rating,
                AccordanceDetails = workRequest.Accordance?.Details,
                AccordanceTypeId = workRequest.Accordance?.Type.Id,
                AccordanceType = workRequest.Accordance?.Type.Description,
                AdministrativeState = (int)workRequest.AdministrativeState,
                AssociatedVoucherType = workRequest.AssociatedVoucher?.Type?.Parameter1,
                AssetStop = workRequest.AssetStop,
                CommentsSolution = workRequest.CommentsSolution,
                CanGenerateWO = true
            };
        }
    }
}
