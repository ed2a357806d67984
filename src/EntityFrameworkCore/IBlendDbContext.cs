/*
 * Declares the Blend context contract that the repositories depend on, with one DbSet per entity
 * and the "Blend" connection string. BlendDbContext implements it.
 */
using Zalvotia.Ics.Blend.Clients;
using Zalvotia.Ics.Blend.Plans;
using Zalvotia.Ics.Blend.Records;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.Blend.EntityFrameworkCore;

[ConnectionStringName("Blend")]
public interface IBlendDbContext : IEfCoreDbContext
{
    DbSet<BlendRecord> BlendRecords { get; set; }
    DbSet<BlendDetail> BlendDetails { get; set; }
    DbSet<BlendClose> BlendCloses { get; set; }
    DbSet<BlendClient> BlendClients { get; set; }
    DbSet<BlendMonthPlan> BlendMonthPlans { get; set; }
    DbSet<BlendClientGroup> BlendClientGroups { get; set; }
}
