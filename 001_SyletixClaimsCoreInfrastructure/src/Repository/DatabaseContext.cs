/*
 * Owns the app's local SQLite database file in the user's documents folder and prepares it for
 * use. CreateTables creates or updates a table for each domain type, turns on foreign key
 * enforcement, then hands off to the version check. UpgradeDatabaseIfNecessary reads SQLite's
 * user_version header through GetDatabaseVersion, runs the case for the next version and stamps
 * LAST_DATABASE_VERSION through SetDatabaseToVersion. CreateTables must therefore run before the
 * repositories read or write.
 */
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using SQLite;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Syletix.Claims.Core.Infrastructure.Repository
{
    public class DatabaseContext
    {
        public const int LAST_DATABASE_VERSION = 1;

        /// <summary>
        /// The second argument makes sqlite-net store DateTime values as ticks.
        /// </summary>
        private SQLiteAsyncConnection _db = new SQLiteAsyncConnection(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "syletixclaims.db"), true);

        public async Task CreateTables()
        {
            Console.WriteLine("Syletix: Creating tables...");

            await _db.CreateTableAsync<LoginConfiguration>();
            await _db.CreateTableAsync<User>();
            await _db.CreateTableAsync<UserLayout>();
            await _db.CreateTableAsync<LabelConfiguration>();
            await _db.CreateTableAsync<Permission>();
            await _db.CreateTableAsync<MobileConfiguration>();
            await _db.CreateTableAsync<SystemConfiguration>();
            await _db.CreateTableAsync<Parameter>();

            await _db.CreateTableAsync<Layout>();
            await _db.CreateTableAsync<Asset>();
            await _db.CreateTableAsync<Staff>();
            await _db.CreateTableAsync<WorkRequest>();
            await _db.CreateTableAsync<Attachment>();
            await _db.CreateTableAsync<FileDownload>();
            await _db.CreateTableAsync<Notified>();

            await _db.CreateTableAsync<FieldConfiguration>();
            await _db.CreateTableAsync<CustomField>();

            await _db.CreateTableAsync<Category>();
            await _db.CreateTableAsync<CategoryDetail>();

            await _db.CreateTableAsync<WorkRequestVoucher>();

            await _db.CreateTableAsync<WorkRequestAlarm>();
            await _db.CreateTableAsync<WorkRequestState>();
            await _db.CreateTableAsync<WorkRequestAccordance>();
            await _db.CreateTableAsync<WorkRequestAccordanceConfiguration>();

            await _db.ExecuteAsync("PRAGMA foreign_keys = ON");

            Console.WriteLine("Syletix: Tables created!");

            await UpgradeDatabaseIfNecessary();
        }

        private async Task UpgradeDatabaseIfNecessary()
        {
            // A fresh database file reports 0, so the first run goes 0 to 1 and stamps version 1;
            // later runs read 1 and return at once.
            var dbVersion = await GetDatabaseVersion();

            if (dbVersion >= LAST_DATABASE_VERSION)
                return;

            Console.WriteLine("Syletix: Upgrading tables...");

            var toVersion = dbVersion + 1;

            switch (toVersion)
            {
                case 1:
                    //nothing new
                    break;

                default:
                    throw new Exception("something went really wrong");
            }
            // Only the case for the next version runs, yet the stamp goes straight to the last
            // version.
            await SetDatabaseToVersion(LAST_DATABASE_VERSION);

            Console.WriteLine("Syletix: tables upgrades!");
        }

        private async Task SetDatabaseToVersion(int version)
        {
            await _db.ExecuteAsync($"PRAGMA user_version = {version}");
        }

        private async Task<int> GetDatabaseVersion()
        {
            return await _db.ExecuteScalarAsync<int>("PRAGMA user_version");
        }
    }
}
