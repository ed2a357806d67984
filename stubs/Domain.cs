// Stand-in for the ABP package Volo.Abp.Ddd.Domain, which NuGet here does not serve: only what this project calls.
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;

namespace Volo.Abp.Domain.Entities
{
    public abstract class AggregateRoot<TKey>
    {
        public virtual TKey Id { get; protected set; }
    }
}

namespace Volo.Abp.Domain.Repositories
{
    public interface IRepository<TEntity, TKey> where TEntity : class
    {
        Task<TEntity> FindAsync(Expression<Func<TEntity, bool>> predicate, bool includeDetails = true);

        Task<TEntity> InsertAsync(TEntity entity);
    }
}

namespace Volo.Abp.Linq
{
    /// <summary>Runs queries asynchronously through EF Core.</summary>
    public class AsyncQueryableExecuter
    {
        public Task<T[]> ToArrayAsync<T>(IQueryable<T> queryable) => queryable.ToArrayAsync();

        public Task<long> LongCountAsync<T>(IQueryable<T> queryable) => queryable.LongCountAsync();
    }
}
