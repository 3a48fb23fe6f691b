/*
 * Lists mobile option keys with explicit values 0 to 9, so each number keeps meaning the same
 * setting if members are reordered.
 */
namespace Syletix.Claims.Core.Infrastructure.Services.Models.System
{
    public enum OptionMobile
    {
        RemoveSynchronizedWorkRequests = 0,
        SynchronizationTime = 1,
        ShowFinalizedTasks = 2,
        ShowWorkRequestsWithWorkOrder = 3,
        HideMenuOptions = 4,
        LocationUpdateTime = 5,
        ShowOnlyAssignedTasks = 6,
        WorkOrdersLayoutLevel = 7,
        BlockDateTimeFeedback = 8,
        AutomaticSynchronizationTime = 9
    }
}
