/*
 * Declares generic asynchronous creation of one IEntity item or a list of them, with each call
 * scoped by a project key string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Repositories
{
    public interface IRepository<T> where T : Models.IEntity
    {
        Task<T> CreateAsync(T entity, string projectKey);
        Task<List<T>> CreateRangeAsync(List<T> entities, string projectKey);
    }
}
