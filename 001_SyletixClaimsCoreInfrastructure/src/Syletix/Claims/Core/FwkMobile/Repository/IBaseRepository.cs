/*
 * Generic async CRUD contract over entities with an int Id, implemented by BaseRepository: single
 * and batch insert, update and delete, lookups, id helpers, predicate counts and raw SQL queries.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Repository.Domain;

namespace Syletix.Claims.Core.FwkMobile.Repository
{
    public interface IBaseRepository<T> where T : class, IEntity
    {
        Task Insert(T entity);
        Task Update(T entity);
        Task RemoveAll();
        Task Remove(int id);
        Task Remove(T entity);
        Task<T> GetById(int id);
        Task<T> Get();
        Task<List<T>> GetAll();
        Task RemoveList(ICollection<T> entityList);
        Task InsertList(IEnumerable<T> entityList);
        Task UpdateList(IEnumerable<T> entityList);
        Task<int> GetFirstId();
        Task<int> GetLastId();
        /// <summary>
        /// BaseRepository returns a negative id below every stored one.
        /// </summary>
        Task<int> GetNewId();
        Task<int> Count(Expression<Func<T, bool>> predicate);
        Task<List<T>> Query(string query, params object[] args);
    }
}
