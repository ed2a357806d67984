/*
 * Provides the EF Core repository for month plans over the Blend context. Its detail query passes
 * the base queryable through IncludeDetails, which returns it unchanged, so the result matches the
 * plain queryable.
 */
using Zalvotia.Ics.Blend.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.Blend.Plans;

public class BlendMonthPlanRepository : EfCoreRepository<IBlendDbContext, BlendMonthPlan, Guid>, IBlendMonthPlanRepository
{
    public BlendMonthPlanRepository(IDbContextProvider<IBlendDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }

    public override async Task<IQueryable<BlendMonthPlan>> WithDetailsAsync()
    {
        return (await GetQueryableAsync()).IncludeDetails();
    }
}
