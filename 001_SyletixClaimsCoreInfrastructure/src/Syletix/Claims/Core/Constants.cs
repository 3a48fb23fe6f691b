/*
 * Holds app-wide settings as static members: brand colors, the database file name and folder,
 * synchronization intervals, service keys, an environment flag, the API base address, and the
 * enterprise code that the login screen checks.
 */
using System;
using System.Drawing;

namespace Syletix.Claims.Core
{
    /// <summary>
    /// Conatant settings
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// FromArgb with three arguments builds a fully opaque color from its red, green and blue
        /// components.
        /// </summary>
        public static Color PrimaryColor = Color.FromArgb(136, 74, 255);

        public static Color PrimaryColorDarker = Color.FromArgb(102, 61, 197);

        public static Color PrimaryColorLighter = Color.FromArgb(152, 104, 247);



        /// <summary>
        /// Constant SecretKey.
        /// </summary> 
        public const string SecretKey = "<secret-key>";

        /// <summary>
        /// Value for DBFilename.
        /// </summary> 
        public const string DbFilename = "syletixclaims.db";

        /// <summary>
        /// The path is computed on every access rather than cached, so it always reflects what the
        /// platform reports for the documents folder.
        /// </summary>
        public static string DataPath
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            }
        }

        public const int SynchronizationAppActiveInterval = 1;
        public const int SynchronizationInterval = 30;
        public const int SynchronizationFlexInterval = 5;
        public const string AppCenterAndroidGuid = "<appcenter-android-app-secret>";
        public const string AppCenterIosGuid = "<appcenter-ios-app-secret>";
        public const string SyncfusionLicenseKey = "<syncfusion-license-key>";
        public const bool IsProduction = false;
        public const string CryptoEnginePrivatekey = "REPLACE_ME_16CHR";
        public const string CryptoEngineInitializationVector = "REPLACE_IV_16CHR";
        public const string ApiUrl = "https://claims-api.example/";
        public const string EnterpriseCode = "syletix";
    }
}
