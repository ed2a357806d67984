/*
 * Record repository adding a count of the records matching a predicate, within the current tenant.
 */
using System.Linq.Expressions;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Blend.Records;

public interface IBlendRecordRepository : IRepository<BlendRecord, Guid>
{
    Task<long> GetCountAsync(Expression<Func<BlendRecord, bool>> predicate);
}
