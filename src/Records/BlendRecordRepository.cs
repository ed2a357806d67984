/*
 * Provides the EF Core repository for blend records over the Blend context and adds a count
 * filtered by a predicate the caller supplies.
 */
using Zalvotia.Ics.Blend.EntityFrameworkCore;
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.Blend.Records;

public class BlendRecordRepository : EfCoreRepository<IBlendDbContext, BlendRecord, Guid>, IBlendRecordRepository
{
    public BlendRecordRepository(IDbContextProvider<IBlendDbContext> dbContextProvider)
        : base(dbContextProvider) 
    {
    }
    
    public async Task<long> GetCountAsync(Expression<Func<BlendRecord, bool>> predicate)
    {
        var q = await GetQueryableAsync();
        // The predicate becomes part of the query, so rows are counted in the database. The result
        // is a long, and the data filters active on the queryable still apply.
        return await AsyncExecuter.LongCountAsync(q.Where(predicate));
    }
}
