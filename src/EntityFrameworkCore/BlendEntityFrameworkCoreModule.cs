/*
 * Registers the Blend EF Core context with ABP's dependency injection and binds each of the six
 * entities to its own repository class. The DependsOn attribute makes the domain module and ABP's
 * EF Core module load first.
 */
using Zalvotia.Ics.Blend.Clients;
using Zalvotia.Ics.Blend.Plans;
using Zalvotia.Ics.Blend.Records;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.DependencyInjection;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.Blend.EntityFrameworkCore;

[DependsOn(
    typeof(BlendDomainModule),
    typeof(AbpEntityFrameworkCoreModule)
)]
public class BlendEntityFrameworkCoreModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        // Asking for a repository of one of these entities returns the class listed here instead
        // of a generic default.
        context.Services.AddAbpDbContext<BlendDbContext>(options =>
        {
            options.AddRepository<BlendRecord, BlendRecordRepository>();
            options.AddRepository<BlendDetail, BlendDetailRepository>();
            options.AddRepository<BlendClose, BlendCloseRepository>();
            options.AddRepository<BlendClient, BlendClientRepository>();
            options.AddRepository<BlendMonthPlan, BlendMonthPlanRepository>();
            options.AddRepository<BlendClientGroup, BlendClientGroupRepository>();
        });

    }
}
