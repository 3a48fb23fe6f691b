/*
 * Generic async repository over a local SQLite file, built on the sqlite-net async API. Each
 * instance opens its own connection to the same database file in the user's documents folder.
 * Writes run inside RunInTransactionAsync, so list operations apply as one transaction, while
 * reads query the table directly. Entities need an int Id, and GetNewId derives new ids below both
 * zero and every stored id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using SQLite;


namespace Syletix.Claims.Core.FwkMobile.Repository
{

    public class BaseRepository<T> : IBaseRepository<T> where T : class, IEntity, new()
    {
        /// <summary>
        /// Protected so derived repositories can run their own queries on the same connection.
        /// </summary>
        protected SQLiteAsyncConnection _db;

        public BaseRepository()
        {
            const string databasePath = "syletixclaims.db";

            var path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), databasePath);

            // The true argument is sqlite-net's storeDateTimeAsTicks, so DateTime columns are
            // stored as ticks.
            this._db = new SQLiteAsyncConnection(path, true);
        }

        public AsyncTableQuery<T> DbSet()
        {
            return _db.Table<T>();
        }

        public async Task Insert(T entity)
        {
            await this._db.RunInTransactionAsync(db => db.Insert(entity));
        }

        public async Task RemoveAll()
        {
            await this._db.RunInTransactionAsync(db =>
            {
                db.DeleteAll<T>();
            });
        }

        public async Task Remove(int id)
        {
            // Builds a Where on Id and deletes matching rows; a missing id deletes nothing.
            await this._db.RunInTransactionAsync(db => db.Table<T>().Where(w => w.Id == id).Delete());
        }

        public async Task Remove(Expression<Func<T, bool>> func)
        {
            await this._db.RunInTransactionAsync(db => db.Table<T>().Where(func).Delete());
        }

        public async Task Remove(T entity)
        {
            await this._db.RunInTransactionAsync(db => db.Delete(entity));
        }

        public Task<T> Get()
        {
            return _db.Table<T>().FirstOrDefaultAsync();
        }

        public Task<List<T>> GetAll()
        {
            return _db.Table<T>().ToListAsync();
        }

        public async Task RemoveList(ICollection<T> entityList)
        {
            await this._db.RunInTransactionAsync(db =>
            {
                // If any Delete throws, the transaction is rolled back and no entity in the list
                // is removed.
                foreach (var entity in entityList)
                {
                    db.Delete(entity);
                }
            });
        }

        public async Task InsertList(IEnumerable<T> entityList)
        {
            await this._db.RunInTransactionAsync(db =>
            {
                foreach (var entity in entityList)
                {
                    db.Insert(entity);
                }
            });
        }

        public Task<int> Count(Expression<Func<T, bool>> predicate)
        {
            return _db.Table<T>().CountAsync(predicate);
        }

        public async Task<T> GetById(int id)
        {
            return await _db.Table<T>().Where(w => w.Id == id).FirstOrDefaultAsync();
        }

        public async Task<int> GetFirstId()
        {
            // An empty table yields 0 through the null-conditional and the ?? fallback.
            return  (await _db.Table<T>().OrderBy(o => o.Id).FirstOrDefaultAsync())?.Id ?? 0;
            
        }

        public async Task<int> GetLastId()
        {
            return  (await _db.Table<T>().OrderByDescending(o => o.Id).FirstOrDefaultAsync())?.Id ?? 0;
            
        }

        public async Task<int> GetNewId()
        {
            var minId = await GetFirstId();
            // Clamping to 0 keeps the result negative: smallest id 5 gives -1, smallest id -3
            // gives -4, an empty table gives -1.
            if (minId > 0)
            {
                minId = 0;
            }
        
            return --minId;
        }



        public async Task Update(T entity)
        {
            await this._db.RunInTransactionAsync(db => db.Update(entity));
        }

        public async Task UpdateList(IEnumerable<T> entityList)
        {
            await this._db.RunInTransactionAsync(db =>
            {
                foreach (var entity in entityList)
                {
                    db.Update(entity);
                }
            });
        }

        /// <summary>
        /// Args are passed as SQL parameters, and result columns map onto T by name.
        /// </summary>
        public Task<List<T>> Query(string query, params object[] args)
        {
            return _db.QueryAsync<T>(query, args);
        }
    }
}
