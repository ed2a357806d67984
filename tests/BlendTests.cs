/*
 * Integration tests that start the Blend module on in-memory SQLite and check service
 * registrations, table mapping, repository round trips and tenant filtering. xUnit makes a new
 * instance per test, so InitializeAsync builds a new application, connection and empty database
 * each time. Helpers write data with explicit TenantIds while no tenant is current. Reads then
 * switch tenant through ICurrentTenant and go through Use, whose fresh scope makes each read a
 * real query.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Volo.Abp.MultiTenancy;
using Xunit;
using Zalvotia.Ics.Blend.Clients;
using Zalvotia.Ics.Blend.EntityFrameworkCore;
using Zalvotia.Ics.Blend.Plans;
using Zalvotia.Ics.Blend.Records;

namespace Zalvotia.Ics.Blend;

[DependsOn(typeof(BlendEntityFrameworkCoreModule))]
public class BlendTestModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        // An in-memory SQLite database lives only while a connection to it stays open; opening it
        // here and sharing it with every DbContext keeps schema and data for the whole
        // application.
        var connection = new SqliteConnection("Data Source=:memory:");
        connection.Open();
        Configure<AbpDbContextOptions>(options => options.Configure(c => c.DbContextOptions.UseSqlite(connection)));
    }
}

public class BlendTests : IAsyncLifetime
{
    /// <summary>
    /// They are static, so every test instance sees the same values; they only need to differ from
    /// each other and from null, the host.
    /// </summary>
    private static readonly Guid TenantA = Guid.NewGuid(), TenantB = Guid.NewGuid();
    private IAbpApplicationWithInternalServiceProvider _application;

    public async Task InitializeAsync()
    {
        _application = await AbpApplicationFactory.CreateAsync<BlendTestModule>();
        await _application.InitializeAsync();
        await Use<BlendDbContext, bool>(c => c.Database.EnsureCreatedAsync());
    }

    public async Task DisposeAsync()
    {
        await _application.ShutdownAsync();
        _application.Dispose();
    }

    /// <summary>
    /// Resolves from the root provider, for the singleton filter and tenant services, whose
    /// AsyncLocal state reaches DbContexts in scopes created later in the same async flow.
    /// </summary>
    private T Get<T>() => _application.ServiceProvider.GetRequiredService<T>();

    // Each call gets its own scope, so its own DbContext: nothing loaded earlier is tracked.
    private async Task<TResult> Use<TService, TResult>(Func<TService, Task<TResult>> action)
    {
        using var scope = _application.ServiceProvider.CreateScope();
        return await action(scope.ServiceProvider.GetRequiredService<TService>());
    }

    private async Task<BlendClient> InsertClientAsync(Guid? tenantId, string deviceNo)
    {
        // The new group is unsaved, so inserting the client inserts its group too.
        var client = new BlendClient { TenantId = tenantId, DeviceNo = deviceNo, Group = new BlendClientGroup() };
        return await Use<IBlendClientRepository, BlendClient>(r => r.InsertAsync(client));
    }

    [Fact]
    public void Start_ResolvesEachRepositoryToItsClass()
    {
        // Six classes end in "Repository", one for each repository interface; adding or renaming
        // one changes this count.
        var repositories = typeof(BlendDbContext).Assembly.GetTypes().Where(t => t.IsClass && t.Name.EndsWith("Repository")).ToList();
        Assert.Equal(6, repositories.Count);
        foreach (var repository in repositories)
        {
            // Each repository's own interface and IRepository<TEntity, Guid>.
            Assert.All(repository.GetInterfaces(), i => Assert.IsType(repository, _application.ServiceProvider.GetRequiredService(i)));
        }
    }

    [Fact]
    public async Task Schema_MapsTablesAndIndexes()
    {
        Type[] entities = [typeof(BlendRecord), typeof(BlendDetail), typeof(BlendClose), typeof(BlendClient), typeof(BlendMonthPlan), typeof(BlendClientGroup)];
        // A null schema concatenates as empty: the defaults give ".BlendRecords", while prefix "X"
        // and schema "s" give "s.XBlendRecords".
        static IEnumerable<string> Tables(IReadOnlyModel model, Type[] types) => types.Select(t => model.FindEntityType(t)).Select(t => t.GetSchema() + "." + t.GetTableName());

        var model = await Use<BlendDbContext, IModel>(c => Task.FromResult(c.Model));
        Assert.Equal([".BlendRecords", ".BlendDetails", ".BlendCloses", ".BlendClients", ".BlendMonthPlans", ".BlendClientGroups"], Tables(model, entities));
        // Sorted so the check does not depend on the order in which GetIndexes returns the
        // indexes.
        Assert.Equal(["DeviceNo", "IsQualified", "ProdTime"], model.FindEntityType(typeof(BlendRecord)).GetIndexes().Select(i => i.Properties.Single().Name).Order());
        Assert.Equal("RecordId", model.FindEntityType(typeof(BlendDetail)).GetIndexes().Single().Properties.Single().Name);

        // A bare ModelBuilder outside any DbContext, so only ConfigureBlend and its options shape
        // the mapping.
        var builder = new ModelBuilder();
        builder.ConfigureBlend(o => { o.TablePrefix = "X"; o.Schema = "s"; });
        Assert.Equal(["s.XBlendRecords", "s.XBlendDetails", "s.XBlendCloses", "s.XBlendClients", "s.XBlendMonthPlans", "s.XBlendClientGroups"], Tables(builder.Model, entities));

        Assert.Throws<ArgumentNullException>(() => ((ModelBuilder)null).ConfigureBlend());
    }

    [Fact]
    public async Task Repositories_SaveAndReadBack()
    {
        async Task<TEntity> RoundTrip<TEntity>(TEntity entity) where TEntity : AggregateRoot<Guid>
        {
            // Separate scopes make FindAsync query the database; TenantId stays null, matching the
            // null current tenant, so the tenant filter lets the row through.
            await Use<IRepository<TEntity, Guid>, TEntity>(r => r.InsertAsync(entity));
            return await Use<IRepository<TEntity, Guid>, TEntity>(r => r.FindAsync(x => x.Id == entity.Id));
        }

        var record = await RoundTrip(new BlendRecord { DeviceNo = "COM1", ProdTime = new DateTime(2026, 12, 1), IsQualified = true });
        Assert.Equal(("COM1", new DateTime(2026, 12, 1), true), (record.DeviceNo, record.ProdTime, record.IsQualified));
        Assert.Equal(record.Id, (await RoundTrip(new BlendDetail { RecordId = record.Id })).RecordId);
        Assert.NotNull(await RoundTrip(new BlendClose()));
        Assert.NotNull(await RoundTrip(new BlendMonthPlan()));
        Assert.NotNull(await RoundTrip(new BlendClientGroup()));
    }

    [Fact]
    public async Task GetAsync_FindsDeviceAcrossTenantsWithItsGroup()
    {
        var saved = await InsertClientAsync(TenantA, "COM1");

        // No tenant is current, yet GetAsync finds the TenantA client and loads its group, so it
        // reads past the tenant filter and includes Group.
        var found = await Use<IBlendClientRepository, BlendClient>(r => r.GetAsync("COM1"));
        Assert.Equal(saved.Id, found.Id);
        Assert.Equal(saved.Group.Id, found.Group.Id);
        Assert.Null(await Use<IBlendClientRepository, BlendClient>(r => r.GetAsync("COM9")));

        Assert.True(Get<IDataFilter>().IsEnabled<IMultiTenant>());
        // Plain FindAsync keeps the filter, and the host's null does not match TenantA.
        Assert.Null(await Use<IBlendClientRepository, BlendClient>(r => r.FindAsync(x => x.DeviceNo == "COM1")));
        using (Get<ICurrentTenant>().Change(TenantA))
        {
            // As TenantA the client is found, but without details Group is not loaded, and the
            // fresh DbContext has no tracked group to fill it in.
            Assert.Null((await Use<IBlendClientRepository, BlendClient>(r => r.FindAsync(x => x.DeviceNo == "COM1", includeDetails: false))).Group);
        }

        await InsertClientAsync(TenantB, "COM1");
        // Two COM1 clients in different tenants give two matches, and GetAsync throws instead of
        // picking one.
        await Assert.ThrowsAsync<InvalidOperationException>(() => Use<IBlendClientRepository, BlendClient>(r => r.GetAsync("COM1")));
    }

    [Fact]
    public async Task GetClientCodeArray_GivesCurrentTenantsDevicesOnly()
    {
        await InsertClientAsync(TenantA, "COM1");
        await InsertClientAsync(TenantA, "COM2");
        await InsertClientAsync(TenantB, "COM3");

        using (Get<ICurrentTenant>().Change(TenantA))
        {
            // Sorted because the query gives no fixed order; COM3 belongs to TenantB and is
            // filtered out.
            Assert.Equal(["COM1", "COM2"], (await Use<IBlendClientRepository, string[]>(r => r.GetClientCodeArray())).Order());
        }
    }

    [Fact]
    public async Task GetCountAsync_CountsCurrentTenantsMatchesOnly()
    {
        // Three TenantA records, two of them qualified, and one qualified TenantB record: as
        // TenantA the count is 2, because the filter drops TenantB and the predicate drops the
        // unqualified record.
        foreach (var (tenantId, qualified) in new[] { (TenantA, true), (TenantA, true), (TenantA, false), (TenantB, true) })
        {
            await Use<IBlendRecordRepository, BlendRecord>(r => r.InsertAsync(new BlendRecord { TenantId = tenantId, DeviceNo = "COM1", IsQualified = qualified }));
        }

        using (Get<ICurrentTenant>().Change(TenantA))
        {
            Assert.Equal(2L, await Use<IBlendRecordRepository, long>(r => r.GetCountAsync(x => x.IsQualified)));
        }
    }
}
