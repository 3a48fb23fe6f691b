/*
 * Packages the local database into a zip archive and uploads it to the diagnostics REST service,
 * at most once every four hours. SendDiagnostics checks the last successful upload time kept in
 * Preferences, copies the database file to a timestamped backup, and zips it. It then reads the
 * zip into the upload payload and, on a success status, records the new time. Temporary files are
 * removed afterwards whatever the outcome, and Synchronize is not supported by this service.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.Logs;
using Syletix.Claims.Core.Infrastructure.Services.Exceptions;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syletix.Claims.Core.Infrastructure.Services.RestInterfaces;

using Xamarin.Essentials;

namespace Syletix.Claims.Core.Infrastructure.Services.Implementation
{
    public class DiagnosticsService : BaseService, IDiagnosticsService
    {
        public DiagnosticsService()
        {
        }

        /// <summary>
        /// This service has nothing to synchronize, so any caller that runs Synchronize on it gets
        /// NotSupportedException.
        /// </summary>
        public override Task<bool> Synchronize(bool forceSync = false, Models.CurrentlySyncing currentlySyncing = null)
        {
            throw new NotSupportedException();
        }

        public async Task SendDiagnostics()
        {
            // With no stored value the default is DateTime.MinValue, so the first call always
            // passes the four-hour check. The stored value is a UTC time, matching the UtcNow it
            // is compared with.
            var lastDiagnosticsString = Preferences.Get("lastDiagnostics", DateTime.MinValue.ToString("yyyyMMddHHmmss"));

            // Ensure last diagnostic was more than 4 hours ago
            var lastDiagnostics = DateTime.ParseExact(lastDiagnosticsString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);

            // Example: a last upload at 10:00 UTC with the time now 13:30 UTC gives 3.5 hours, so
            // the call is rejected, while at 14:00 it goes ahead. This throw happens before the
            // try, so it is not logged.
            if (DateTime.UtcNow.Subtract(lastDiagnostics).TotalHours < 4)
            {
                throw new BusinessException(AppResources.DiagnosticsAlreadySent);
            }



            var watcher = Stopwatch.StartNew();

            var backupDb = Path.Combine(Constants.DataPath, $"syletix-claims_{DateTime.Now:yyyy_MM_dd_HHmmss_fffffff}.sqlite");

            var zipFile = Path.Combine(Constants.DataPath, $"Diagnostics-Device_-UserId_{GetCurrentUserId()}-{DateTime.Now:yyyyMMddHHmmss}.zip");

            try
            {
                // The zip is built from a copy of the database file, not from the live file.
                File.Copy(Path.Combine(Constants.DataPath, "syletixclaims.db"), backupDb);

                using (var zip = ZipFile.Open(zipFile, ZipArchiveMode.Create))
                {
                    zip.CreateEntryFromFile(backupDb, Path.GetFileName(backupDb), CompressionLevel.Optimal);
                }

                var restService = BuildRestClientService<IDiagnosticsRestService>();

                var diagnostic = new DiagnosticDto { UserId = GetCurrentUserId(), DeviceId = "claims" };

                using (var stream = File.OpenRead(zipFile))
                using (var memoryStream = new MemoryStream())
                {
                    stream.CopyTo(memoryStream);
                    diagnostic.File = memoryStream.ToArray();
                }

                var response = await restService.Upload(await GetToken(), diagnostic);

                if (response.IsSuccessStatusCode)
                {
                    // The time is stored only after a successful upload, so a failed attempt does
                    // not start the four-hour wait.
                    Preferences.Set("lastDiagnostics", DateTime.UtcNow.ToString("yyyyMMddHHmmss"));
                }
                else
                {
                    throw new BusinessException(AppResources.DiagnosticsUploadError);
                }
            }
            catch (Exception e)
            {
                Logger.Instance.LogError(e, "Send diagnostics error");
                // Errors are logged and then rethrown, so callers still see the original
                // exception, including the upload-failure BusinessException.
                throw;
            }
            finally
            {
                // Cleanup errors are logged and swallowed, so they never replace the exception or
                // result of the upload.
                try
                {
                    if (File.Exists(backupDb))
                    {
                        File.Delete(backupDb);
                    }

                    if (File.Exists(zipFile))
                    {
                        File.Delete(zipFile);
                    }
                }
                catch (Exception e)
                {
                    Logger.Instance.LogError(e, "Cant delete diagnostics logs");
                }
            }
        }
    }
}
