/*
 * Provides the EF Core repository for BlendDetail entities over the Blend context, with only the
 * behaviour inherited from ABP's generic repository.
 */
using Zalvotia.Ics.Blend.EntityFrameworkCore;
using System;
using System.Linq.Expressions;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.Blend.Records;

public class BlendDetailRepository : EfCoreRepository<IBlendDbContext, BlendDetail, Guid>, IBlendDetailRepository
{
    public BlendDetailRepository(IDbContextProvider<IBlendDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }
}
