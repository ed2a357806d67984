/*
 * Defines the EF Core context for the Blend module, bound to the "Blend" connection string, with
 * one DbSet per entity. Model building runs ABP's base setup and then ConfigureBlend, which names
 * the tables and adds indexes.
 */
using Zalvotia.Ics.Blend.Clients;
using Zalvotia.Ics.Blend.Plans;
using Zalvotia.Ics.Blend.Records;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.Blend.EntityFrameworkCore;

[ConnectionStringName("Blend")]
public class BlendDbContext : AbpDbContext<BlendDbContext>, IBlendDbContext
{
    public DbSet<BlendRecord> BlendRecords { get; set; }
    public DbSet<BlendDetail> BlendDetails { get; set; }
    public DbSet<BlendClose> BlendCloses { get; set; }
    public DbSet<BlendClient> BlendClients { get; set; }
    public DbSet<BlendMonthPlan> BlendMonthPlans { get; set; }

    public DbSet<BlendClientGroup> BlendClientGroups { get; set; }

    public BlendDbContext(DbContextOptions<BlendDbContext> options)
        : base(options)
    {

    }

    protected override void OnModelCreating(ModelBuilder builder)
    {
        // ABP's own model setup runs first, and the module's table mappings are layered on top of
        // it.
        base.OnModelCreating(builder);

        builder.ConfigureBlend();
    }
}
