/*
 * Maps each Blend entity to its table when the EF Core model is built. It starts from the module's
 * default table prefix and schema and lets an optional callback change them. It then registers the
 * six entities with the resulting prefix and schema, applies ABP conventions to each, and adds
 * indexes on some record and detail columns.
 */
using System;
using Zalvotia.Ics.Blend.Clients;
using Zalvotia.Ics.Blend.Plans;
using Zalvotia.Ics.Blend.Records;
using Microsoft.EntityFrameworkCore;
using Volo.Abp;
using Volo.Abp.EntityFrameworkCore.Modeling;

namespace Zalvotia.Ics.Blend.EntityFrameworkCore;
public static class BlendDbContextModelCreatingExtensions
{
    public static void ConfigureBlend(
        this ModelBuilder builder,
        Action<BlendModelBuilderConfigurationOptions> optionsAction = null)
    {
        Check.NotNull(builder, nameof(builder));

        // Table names are the prefix plus a fixed name; for example, a prefix of App gives
        // AppBlendRecords.
        var options = new BlendModelBuilderConfigurationOptions(
            BlendDbProperties.DbTablePrefix,
            BlendDbProperties.DbSchema
        );
        // The callback receives the defaults and can overwrite them before any table is named;
        // when it is null, the defaults stand.
        if (optionsAction != null)
            optionsAction(options);

        builder.Entity<BlendRecord>(b =>
        {
            b.ToTable(options.TablePrefix + "BlendRecords", options.Schema);
            // ConfigureByConvention applies ABP's standard mapping for base properties such as the
            // concurrency stamp and extra properties.
            b.ConfigureByConvention();
            // Three separate single-column indexes are created, not one combined index.
            b.HasIndex(x => x.DeviceNo);
            b.HasIndex(x => x.ProdTime);
            b.HasIndex(x => x.IsQualified);
        });
        builder.Entity<BlendDetail>(b =>
        {
            b.ToTable(options.TablePrefix + "BlendDetails", options.Schema);
            b.ConfigureByConvention();
            b.HasIndex(x => x.RecordId);
        });
        builder.Entity<BlendClose>(b =>
        {
            b.ToTable(options.TablePrefix + "BlendCloses", options.Schema);
            b.ConfigureByConvention();
        });

        builder.Entity<BlendClient>(b =>
        {
            b.ToTable(options.TablePrefix + "BlendClients", options.Schema);
            b.ConfigureByConvention();
        });

        builder.Entity<BlendMonthPlan>(b =>
        {
            b.ToTable(options.TablePrefix + "BlendMonthPlans", options.Schema);
            b.ConfigureByConvention();
        });
        builder.Entity<BlendClientGroup>(b =>
        {
            b.ToTable(options.TablePrefix + "BlendClientGroups", options.Schema);
            b.ConfigureByConvention();
        });
    }
}
