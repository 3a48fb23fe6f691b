/*
 * Enumerates administrative states of a work request, each with a fixed integer value.
 */
namespace Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest
{
    public enum WorkRequestAdministrativeState
    {
        /// <summary>
        /// Undefined is -1 and the named values start at 1, so
        /// default(WorkRequestAdministrativeState), which is 0, matches no member.
        /// </summary>
        Undefined = -1,
        Created = 1,
        InManagement = 2,
        WithEstimatedPrice = 3,
        WithRealPrice = 4,
        Authorized = 5,
        NotAuthorized = 6,
        WithWorkOrder = 7,
        WithPendingTasks = 8,
        PendingAccordance = 9,
        WithClosedWorkOrder = 10,
        FinalizedAccording = 11,
        Nullified = 12,
        UpdatedBudget = 13,
        AutomaticAttendantAssign = 14,
        AttendantReassignment = 15,
        PSNumberGeneration = 16,
        AssociatedVoucherGeneration = 17,
        UnrelatedFromWorkOrder = 18,
        FinalizedNotAccording = 19
    }
}
