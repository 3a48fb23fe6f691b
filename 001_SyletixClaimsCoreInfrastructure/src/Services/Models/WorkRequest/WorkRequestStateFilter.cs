/*
 * Lists state filter choices for work requests; All is 0, the enum default.
 */
namespace Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest
{
    public enum WorkRequestStateFilter
    {
        All = 0,
        Finished = 1,
        InManagement = 2,
        PendingAccordance = 3,
        ToAuthorize = 4
    }
}
