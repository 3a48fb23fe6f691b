namespace Syletix.Claims.Core.Infrastructure.Services.RestInterfaces
{
    /// <summary>
    /// Routes and header names of the API; the values are those of the literal (.LiteralRoutes.cs) interfaces.
    /// </summary>
    public static class HttpConstants
    {
        /// <summary>
        /// Interface-level header: the token is set per call, so no value is sent by default.
        /// </summary>
        public const string HAuthorizationToken = "Authorization";
        public const string Token = "Authorization";
        public const string AuthorizationHeader = "Authorization";

        public const string EToken = "/token";

        public const string EUserLogin = "/api/mobile/v2/users/login/{id}";
        public const string EUser = "/api/mobile/v2/users/{id}";
        public const string EUserLogout = "/api/mobile/v2/users/logout/{id}";
        public const string EUserRegister = "/api/mobile/v2/users/claims/register";
        public const string EUserLoginConfiguration = "/api/mobile/v2/users/get-login-configuration";

        public const string EParametersAll = "/api/mobile/v2/entities/parameters";
        public const string EAssetsAll = "/api/mobile/v2/entities/assets";
        public const string EStaffAll = "/api/mobile/v2/entities/staff";
        public const string ELayoutAll = "/api/mobile/v2/entities/layout";
        public const string EFieldConfigurationAll = "/api/mobile/v2/entities/field-configuration";
        public const string ECategoriesAll = "/api/mobile/v2/entities/category";

        public const string EWorkRequestGetAll = "/api/mobile/v2/workrequests/claims";
        public const string EWorkRequestGetAccordanceConfiguration = "/api/mobile/v2/workrequests/accordance-configuration";
        public const string EWorkRequestSave = "/api/mobile/v2/workrequests";

        public const string EVouchersDownloadVoucherReport = "/api/mobile/v2/vouchers/get-stock-receipt/{voucherId}";
        public const string EAttachmentsDownload = "/api/attachment/get-file/{attachmentId}/false";
        public const string EDiagnosticsUpload = "/api/mobile/v2/diagnostics/upload";
    }

    public static class ParameterConstants
    {
        public const string Id = "id";
    }
}
