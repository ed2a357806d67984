/*
 * Provides the EF Core repository for clients, with device-number lookups added to the generic ABP
 * repository. The detail query eagerly loads each client's Group. The single-number lookup
 * searches across all tenants, while the code list reads only DeviceNo through the normal
 * queryable.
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

public class BlendClientRepository : EfCoreRepository<IBlendDbContext, BlendClient, Guid>, IBlendClientRepository
{
    public BlendClientRepository(IDbContextProvider<IBlendDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }

    public override async Task<IQueryable<BlendClient>> WithDetailsAsync()
    {
        return (await GetQueryableAsync()).IncludeDetails();
    }
    /// <summary>
    /// 禁用租户过滤器查询编号
    /// </summary>
    /// <param name="deviceNo">编号</param>
    /// <returns></returns>
    public virtual async Task<BlendClient> GetAsync(string deviceNo)
    {
        // Inside this block the IMultiTenant filter is off, so a client owned by any tenant can
        // match. The await stays inside the block so the query runs before the filter is restored.
        // When no client has this number, FindAsync returns null.
        using (DataFilter.Disable<Volo.Abp.MultiTenancy.IMultiTenant>())
        {
            return await FindAsync(x => x.DeviceNo == deviceNo);
        }
    }
    /// <summary>
    /// 获取串口编号数组
    /// </summary>
    /// <returns></returns>
    public virtual async Task<string[]> GetClientCodeArray()
    {
        // Projecting to DeviceNo reads only that column, and the data filters still enabled on the
        // context apply here, unlike in GetAsync.
        var q = (await GetQueryableAsync()).Select(_ => _.DeviceNo);
        return await AsyncExecuter.ToArrayAsync(q);
    }
}
