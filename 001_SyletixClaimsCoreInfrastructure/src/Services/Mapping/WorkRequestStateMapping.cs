/*
 * Converts work request state history between three forms: the server DTO, the stored domain row
 * and the display DTO. MapToDomain copies the fields across one to one. MapToDto turns the numeric
 * StateId into a localized description and builds the staff entry shown with it.
 */
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;

namespace Syletix.Claims.Core.Infrastructure.Services.Mapping
{
	public static class WorkRequestStateMapping
	{
		/// <summary>
		/// As an extension method on a possibly null receiver, a null workRequestState throws a
		/// NullReferenceException on its first property read.
		/// </summary>
		public static WorkRequestState MapToDomain(this WorkRequestStateGetDto workRequestState)
		{
			return new WorkRequestState
			{
				WorkRequestId = workRequestState.WorkRequestId,
				StateId = workRequestState.StateId,
				Date = workRequestState.Date,
				StaffLastname = workRequestState.StaffLastname,
				StaffName = workRequestState.StaffName
			};
		}

		/// <summary>
		/// labels is read only for the two attendant states, where its Attendant text is passed to
		/// string.Format as the first argument; for every other state it is not touched.
		/// </summary>
		public static WorkRequestStateDto MapToDto(this WorkRequestState workRequestState,
			LabelConfigurationDto labels)
		{

			var description = string.Empty;

			// StateId is cast straight to WorkRequestAdministrativeState, so an id that matches no
			// case falls through and leaves description as the empty string instead of throwing.
			switch ((WorkRequestAdministrativeState)workRequestState.StateId)
			{
				case WorkRequestAdministrativeState.Undefined:
					description = AppResources.Undefined;
					break;
				case WorkRequestAdministrativeState.Created:
					description = AppResources.Created;
					break;
				case WorkRequestAdministrativeState.InManagement:
					description = AppResources.InManagement;
					break;
				case WorkRequestAdministrativeState.WithEstimatedPrice:
					description = AppResources.WithEstimatedPrice;
					break;
				case WorkRequestAdministrativeState.WithRealPrice:
					description = AppResources.WithRealPrice;
					break;
				case WorkRequestAdministrativeState.Authorized:
					description = AppResources.Authorized;
					break;
				case WorkRequestAdministrativeState.NotAuthorized:
					description = AppResources.NotAuthorized;
					break;
				case WorkRequestAdministrativeState.WithWorkOrder:
					description = AppResources.WithWorkOrder;
					break;
				case WorkRequestAdministrativeState.WithPendingTasks:
					description = AppResources.WithPendingTasks;
					break;
				case WorkRequestAdministrativeState.PendingAccordance:
					description = AppResources.PendingAccordance;
					break;
				case WorkRequestAdministrativeState.WithClosedWorkOrder:
					description = AppResources.WithClosedWorkOrder;
					break;
				case WorkRequestAdministrativeState.FinalizedAccording:
					description = AppResources.FinalizedAccording;
					break;
				case WorkRequestAdministrativeState.Nullified:
					description = AppResources.Nullified;
					break;
				case WorkRequestAdministrativeState.UpdatedBudget:
					description = AppResources.UpdatedBudget;
					break;
				case WorkRequestAdministrativeState.AutomaticAttendantAssign:
					// For example, if labels.Attendant is "Technician", that word is supplied as
					// format argument zero of the localized AutomaticAttendantAssign text, so the
					// message follows the configured label.
					description = string.Format(AppResources.AutomaticAttendantAssign, labels.Attendant);
					break;
				case WorkRequestAdministrativeState.AttendantReassignment:
					description = string.Format(AppResources.AttendantReassignment, labels.Attendant);
					break;
				case WorkRequestAdministrativeState.PSNumberGeneration:
					description = AppResources.PSNumberGeneration;
					break;
				case WorkRequestAdministrativeState.AssociatedVoucherGeneration:
					description = AppResources.AssociatedVoucherGeneration;
					break;
				case WorkRequestAdministrativeState.UnrelatedFromWorkOrder:
					description = AppResources.UnrelatedFromWorkOrder;
					break;
				case WorkRequestAdministrativeState.FinalizedNotAccording:
					description = AppResources.FinalizedNotAccording;
					break;
			}

			return new WorkRequestStateDto
			{
				Date = workRequestState.Date,
				Staff = new StaffDto
				{
					Names = workRequestState.StaffName,
					LastName = workRequestState.StaffLastname,
					Description = workRequestState.StaffLastname + ", " + workRequestState.StaffName
				},
				Description = description
			};
		}
	}
}
