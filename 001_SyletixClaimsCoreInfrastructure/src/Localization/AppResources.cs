using System.Globalization;
using System.Resources;

namespace Syletix.Claims.Core.Infrastructure.Localization
{
    /// <summary>
    /// Strongly-typed access to the strings in AppResources.resx (embedded as
    /// Syletix.Claims.Core.Infrastructure.Localization.AppResources.resources). Keep the
    /// properties in the same order as the resx keys.
    /// </summary>
    public class AppResources
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                {
                    _resourceManager = new ResourceManager("Syletix.Claims.Core.Infrastructure.Localization.AppResources", typeof(AppResources).Assembly);
                }

                return _resourceManager;
            }
        }

        /// <summary>
        /// Culture used for lookups; null means the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        public static string AccordanceType => ResourceManager.GetString("AccordanceType", Culture);
        public static string Account => ResourceManager.GetString("Account", Culture);
        public static string AccountIcon => ResourceManager.GetString("AccountIcon", Culture);
        public static string Alarm => ResourceManager.GetString("Alarm", Culture);
        public static string AlarmCharacteristic => ResourceManager.GetString("AlarmCharacteristic", Culture);
        public static string AlarmNameAndLastname => ResourceManager.GetString("AlarmNameAndLastname", Culture);
        public static string AlarmPhoneNumber => ResourceManager.GetString("AlarmPhoneNumber", Culture);
        public static string All => ResourceManager.GetString("All", Culture);
        public static string AlreadyMember => ResourceManager.GetString("AlreadyMember", Culture);
        public static string AssetStop => ResourceManager.GetString("AssetStop", Culture);
        public static string AssociatedVoucherGeneration => ResourceManager.GetString("AssociatedVoucherGeneration", Culture);
        public static string AssociatedVouchers => ResourceManager.GetString("AssociatedVouchers", Culture);
        public static string Attachments => ResourceManager.GetString("Attachments", Culture);
        public static string AttendantReassignment => ResourceManager.GetString("AttendantReassignment", Culture);
        public static string Authorize => ResourceManager.GetString("Authorize", Culture);
        public static string Authorized => ResourceManager.GetString("Authorized", Culture);
        public static string AutomaticAttendantAssign => ResourceManager.GetString("AutomaticAttendantAssign", Culture);
        public static string Back => ResourceManager.GetString("Back", Culture);
        public static string Cancel => ResourceManager.GetString("Cancel", Culture);
        public static string Categories => ResourceManager.GetString("Categories", Culture);
        public static string CommentsSolution => ResourceManager.GetString("CommentsSolution", Culture);
        public static string Configure1 => ResourceManager.GetString("Configure1", Culture);
        public static string Configure2 => ResourceManager.GetString("Configure2", Culture);
        public static string ConfirmPassword => ResourceManager.GetString("ConfirmPassword", Culture);
        public static string ContactUs => ResourceManager.GetString("ContactUs", Culture);
        public static string Created => ResourceManager.GetString("Created", Culture);
        public static string DateInSameMonth => ResourceManager.GetString("DateInSameMonth", Culture);
        public static string DateInSameYear => ResourceManager.GetString("DateInSameYear", Culture);
        public static string DeleteMessage => ResourceManager.GetString("DeleteMessage", Culture);
        public static string DeleteNo => ResourceManager.GetString("DeleteNo", Culture);
        public static string DeleteTitle => ResourceManager.GetString("DeleteTitle", Culture);
        public static string DeleteYes => ResourceManager.GetString("DeleteYes", Culture);
        public static string Details => ResourceManager.GetString("Details", Culture);
        public static string DevelopedBy => ResourceManager.GetString("DevelopedBy", Culture);
        public static string DiagnosticsAlreadySent => ResourceManager.GetString("DiagnosticsAlreadySent", Culture);
        public static string DiagnosticsSent => ResourceManager.GetString("DiagnosticsSent", Culture);
        public static string DiagnosticsUploadError => ResourceManager.GetString("DiagnosticsUploadError", Culture);
        public static string Document => ResourceManager.GetString("Document", Culture);
        public static string Email => ResourceManager.GetString("Email", Culture);
        public static string Error => ResourceManager.GetString("Error", Culture);
        public static string FieldEmptyError => ResourceManager.GetString("FieldEmptyError", Culture);
        public static string Finalized => ResourceManager.GetString("Finalized", Culture);
        public static string FinalizedAccording => ResourceManager.GetString("FinalizedAccording", Culture);
        public static string FinalizedNotAccording => ResourceManager.GetString("FinalizedNotAccording", Culture);
        public static string FinishedPlural => ResourceManager.GetString("FinishedPlural", Culture);
        public static string GoToOfflineMode => ResourceManager.GetString("GoToOfflineMode", Culture);
        public static string GoToOnlineMode => ResourceManager.GetString("GoToOnlineMode", Culture);
        public static string Help => ResourceManager.GetString("Help", Culture);
        public static string HostError => ResourceManager.GetString("HostError", Culture);
        public static string HourAgo => ResourceManager.GetString("HourAgo", Culture);
        public static string HoursAgo => ResourceManager.GetString("HoursAgo", Culture);
        public static string InManagement => ResourceManager.GetString("InManagement", Culture);
        public static string InvalidCredentials => ResourceManager.GetString("InvalidCredentials", Culture);
        public static string JustNow => ResourceManager.GetString("JustNow", Culture);
        public static string Lastname => ResourceManager.GetString("Lastname", Culture);
        public static string Legends => ResourceManager.GetString("Legends", Culture);
        public static string Loading => ResourceManager.GetString("Loading", Culture);
        public static string MinuteAgo => ResourceManager.GetString("MinuteAgo", Culture);
        public static string MinutesAgo => ResourceManager.GetString("MinutesAgo", Culture);
        public static string Names => ResourceManager.GetString("Names", Culture);
        public static string New => ResourceManager.GetString("New", Culture);
        public static string Next => ResourceManager.GetString("Next", Culture);
        public static string No => ResourceManager.GetString("No", Culture);
        public static string NoAccount => ResourceManager.GetString("NoAccount", Culture);
        public static string NoInternetConnectionDetected => ResourceManager.GetString("NoInternetConnectionDetected", Culture);
        public static string NotAssigned => ResourceManager.GetString("NotAssigned", Culture);
        public static string NotAuthorize => ResourceManager.GetString("NotAuthorize", Culture);
        public static string NotAuthorized => ResourceManager.GetString("NotAuthorized", Culture);
        public static string NotHavePermission => ResourceManager.GetString("NotHavePermission", Culture);
        public static string NotSynchronized => ResourceManager.GetString("NotSynchronized", Culture);
        public static string Nullified => ResourceManager.GetString("Nullified", Culture);
        public static string Num => ResourceManager.GetString("Num", Culture);
        public static string OdometerValue => ResourceManager.GetString("OdometerValue", Culture);
        public static string OfflineMode => ResourceManager.GetString("OfflineMode", Culture);
        public static string Ok => ResourceManager.GetString("Ok", Culture);
        public static string OnlineMode => ResourceManager.GetString("OnlineMode", Culture);
        public static string PSNumberGeneration => ResourceManager.GetString("PSNumberGeneration", Culture);
        public static string Parameters => ResourceManager.GetString("Parameters", Culture);
        public static string Password => ResourceManager.GetString("Password", Culture);
        public static string PasswordMustCoincideError => ResourceManager.GetString("PasswordMustCoincideError", Culture);
        public static string PendingAccordance => ResourceManager.GetString("PendingAccordance", Culture);
        public static string Phone => ResourceManager.GetString("Phone", Culture);
        public static string Request => ResourceManager.GetString("Request", Culture);
        public static string Requests => ResourceManager.GetString("Requests", Culture);
        public static string RequiredDate => ResourceManager.GetString("RequiredDate", Culture);
        public static string RequiredDateLessThanGenerationDate => ResourceManager.GetString("RequiredDateLessThanGenerationDate", Culture);
        public static string Resources => ResourceManager.GetString("Resources", Culture);
        public static string Search => ResourceManager.GetString("Search", Culture);
        public static string SearchSomething => ResourceManager.GetString("SearchSomething", Culture);
        public static string SearchUpdates => ResourceManager.GetString("SearchUpdates", Culture);
        public static string SecondsAgo => ResourceManager.GetString("SecondsAgo", Culture);
        public static string SendDiagnostic => ResourceManager.GetString("SendDiagnostic", Culture);
        public static string ServerTimedOut => ResourceManager.GetString("ServerTimedOut", Culture);
        public static string SignIn => ResourceManager.GetString("SignIn", Culture);
        public static string SignOut => ResourceManager.GetString("SignOut", Culture);
        public static string SignOutQuestion => ResourceManager.GetString("SignOutQuestion", Culture);
        public static string SignUp => ResourceManager.GetString("SignUp", Culture);
        public static string Staffs => ResourceManager.GetString("Staffs", Culture);
        public static string Status => ResourceManager.GetString("Status", Culture);
        public static string SyletixClaims => ResourceManager.GetString("SyletixClaims", Culture);
        public static string Synchronization => ResourceManager.GetString("Synchronization", Culture);
        public static string Synchronized => ResourceManager.GetString("Synchronized", Culture);
        public static string ToAuthorize => ResourceManager.GetString("ToAuthorize", Culture);
        public static string Undefined => ResourceManager.GetString("Undefined", Culture);
        public static string Undo => ResourceManager.GetString("Undo", Culture);
        public static string UnexpectedError => ResourceManager.GetString("UnexpectedError", Culture);
        public static string UnrelatedFromWorkOrder => ResourceManager.GetString("UnrelatedFromWorkOrder", Culture);
        public static string UpdatedBudget => ResourceManager.GetString("UpdatedBudget", Culture);
        public static string UrgencyLevel => ResourceManager.GetString("UrgencyLevel", Culture);
        public static string UserNumber => ResourceManager.GetString("UserNumber", Culture);
        public static string Username => ResourceManager.GetString("Username", Culture);
        public static string UsernameOrPasswordError => ResourceManager.GetString("UsernameOrPasswordError", Culture);
        public static string Version => ResourceManager.GetString("Version", Culture);
        public static string VisitPage => ResourceManager.GetString("VisitPage", Culture);
        public static string WOAssigned => ResourceManager.GetString("WOAssigned", Culture);
        public static string WRAcronym => ResourceManager.GetString("WRAcronym", Culture);
        public static string Warning => ResourceManager.GetString("Warning", Culture);
        public static string WelcomeTo => ResourceManager.GetString("WelcomeTo", Culture);
        public static string WillLoseChangesQuestion => ResourceManager.GetString("WillLoseChangesQuestion", Culture);
        public static string WithClosedWorkOrder => ResourceManager.GetString("WithClosedWorkOrder", Culture);
        public static string WithEstimatedPrice => ResourceManager.GetString("WithEstimatedPrice", Culture);
        public static string WithPendingTasks => ResourceManager.GetString("WithPendingTasks", Culture);
        public static string WithRealPrice => ResourceManager.GetString("WithRealPrice", Culture);
        public static string WithWorkOrder => ResourceManager.GetString("WithWorkOrder", Culture);
        public static string WorkRequest => ResourceManager.GetString("WorkRequest", Culture);
        public static string WorkRequests => ResourceManager.GetString("WorkRequests", Culture);
        public static string Yes => ResourceManager.GetString("Yes", Culture);
    }
}
