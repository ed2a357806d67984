/*
 * Provides the EF Core repository for client groups over the shared Blend context, which it gets
 * through the injected context provider. Its detail query takes the base queryable and passes it
 * through IncludeDetails. For groups, IncludeDetails returns the query unchanged, so detail and
 * plain queries load the same data.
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

namespace Zalvotia.Ics.Blend.Clients;

public class BlendClientGroupRepository : EfCoreRepository<IBlendDbContext, BlendClientGroup, Guid>, IBlendClientGroupRepository
{
    public BlendClientGroupRepository(IDbContextProvider<IBlendDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }

    public override async Task<IQueryable<BlendClientGroup>> WithDetailsAsync()
    {
        return (await GetQueryableAsync()).IncludeDetails();
    }
}
