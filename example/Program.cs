// The example host of the module: an ABP application that loads BlendEntityFrameworkCoreModule on SQLite,
// saves a client group and a client in it for each device number given, and reads them back.
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Zalvotia.Ics.Blend.Clients;
using Zalvotia.Ics.Blend.EntityFrameworkCore;

// Configuration is read from the output folder, which is where the connection string passed to
// UseSqlite below comes from.
using var application = await AbpApplicationFactory.CreateAsync<BlendExampleModule>(o => o.Configuration.BasePath = AppContext.BaseDirectory);
await application.InitializeAsync();

using (var scope = application.ServiceProvider.CreateScope())
{
    var database = scope.ServiceProvider.GetRequiredService<BlendDbContext>().Database;
    // Dropping and recreating the database keeps rows from earlier runs out, so each device number
    // read back below matches only this run's client.
    await database.EnsureDeletedAsync();
    await database.EnsureCreatedAsync();
    var group = await scope.ServiceProvider.GetRequiredService<IBlendClientGroupRepository>().InsertAsync(new BlendClientGroup());
    var clients = scope.ServiceProvider.GetRequiredService<IBlendClientRepository>();
    foreach (var deviceNo in args)
    {
        // This is the same scope and therefore the same DbContext, which already tracks the saved
        // group, so each client references it instead of inserting it again; TenantId stays null.
        await clients.InsertAsync(new BlendClient { DeviceNo = deviceNo, Group = group });
    }
}

// A fresh scope gives a fresh DbContext, so these reads query the database; the current tenant is
// null, matching the null TenantId saved above.
using (var scope = application.ServiceProvider.CreateScope())
{
    var clients = scope.ServiceProvider.GetRequiredService<IBlendClientRepository>();
    Console.WriteLine($"[{string.Join(", ", await clients.GetClientCodeArray())}]");
    foreach (var deviceNo in args)
    {
        // Gives null for an unknown device number, hence the null-conditional reads below.
        var client = await clients.GetAsync(deviceNo);
        Console.WriteLine($"{deviceNo}: client {client?.Id}, group {client?.Group?.Id}");
    }
}

await application.ShutdownAsync();

[DependsOn(typeof(BlendEntityFrameworkCoreModule))]
public class BlendExampleModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpDbContextOptions>(options => options.Configure(c => c.DbContextOptions.UseSqlite(c.ConnectionString)));
    }
}
