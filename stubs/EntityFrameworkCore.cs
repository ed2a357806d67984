// Stand-in for the ABP package Volo.Abp.EntityFrameworkCore, which NuGet here does not serve: only what this project calls.
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.Data;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Linq;
using Volo.Abp.Modularity;
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.EntityFrameworkCore
{
    public interface IEfCoreDbContext
    {
        DbSet<TEntity> Set<TEntity>() where TEntity : class;

        Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
    }

    public abstract class AbpDbContext<TDbContext>(DbContextOptions<TDbContext> options) : DbContext(options), IEfCoreDbContext
        where TDbContext : DbContext
    {
        // Read from the application's services each time a query runs.
        protected bool IsMultiTenantFilterEnabled => this.GetService<IDataFilter>().IsEnabled<IMultiTenant>();

        protected Guid? CurrentTenantId => this.GetService<ICurrentTenant>().Id;

        /// <summary>
        /// Every IMultiTenant entity gets the filter
        /// e => !IsMultiTenantFilterEnabled || e.TenantId == CurrentTenantId.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            var context = Expression.Constant(this);
            foreach (var type in modelBuilder.Model.GetEntityTypes().Select(t => t.ClrType).Where(typeof(IMultiTenant).IsAssignableFrom).ToList())
            {
                var e = Expression.Parameter(type);
                var filter = Expression.OrElse(
                    Expression.Not(Expression.Property(context, nameof(IsMultiTenantFilterEnabled))),
                    Expression.Equal(Expression.Property(e, nameof(IMultiTenant.TenantId)), Expression.Property(context, nameof(CurrentTenantId))));
                modelBuilder.Entity(type).HasQueryFilter(Expression.Lambda(filter, e));
            }
        }
    }

    public interface IDbContextProvider<TDbContext>
    {
        // The repositories take their other services, such as the data filter, from here.
        IServiceProvider ServiceProvider { get; }

        Task<TDbContext> GetDbContextAsync();
    }

    public class DbContextProvider<TDbContext>(IServiceProvider serviceProvider) : IDbContextProvider<TDbContext>
    {
        public IServiceProvider ServiceProvider => serviceProvider;

        /// <summary>
        /// Takes the context straight from the service provider with no unit of work, so the
        /// repositories share the scope's DbContext; ABP itself hands out the DbContext of the
        /// current unit of work.
        /// </summary>
        public Task<TDbContext> GetDbContextAsync() => Task.FromResult(serviceProvider.GetRequiredService<TDbContext>());
    }

    public class AbpDbContextConfigurationContext(string connectionString, DbContextOptionsBuilder dbContextOptions)
    {
        public string ConnectionString { get; } = connectionString;

        public DbContextOptionsBuilder DbContextOptions { get; } = dbContextOptions;
    }

    /// <summary>The application picks the database provider here.</summary>
    public class AbpDbContextOptions
    {
        internal Action<AbpDbContextConfigurationContext> ConfigureAction { get; private set; }

        public void Configure(Action<AbpDbContextConfigurationContext> action) => ConfigureAction = action;
    }

    public class AbpDbContextRegistrationOptions
    {
        internal List<Type> Repositories { get; } = [];

        public void AddRepository<TEntity, TRepository>() => Repositories.Add(typeof(TRepository));
    }

    public static class AbpEfCoreServiceCollectionExtensions
    {
        public static IServiceCollection AddAbpDbContext<TDbContext>(this IServiceCollection services, Action<AbpDbContextRegistrationOptions> optionsBuilder)
            where TDbContext : DbContext
        {
            services.AddDbContext<TDbContext>((sp, builder) =>
            {
                var configuration = sp.GetRequiredService<IConfiguration>();
                var name = typeof(TDbContext).GetCustomAttribute<ConnectionStringNameAttribute>()?.Name ?? "Default";
                var connectionString = configuration.GetConnectionString(name) ?? configuration.GetConnectionString("Default");
                sp.GetRequiredService<IOptions<AbpDbContextOptions>>().Value.ConfigureAction?.Invoke(new(connectionString, builder));
            });
            foreach (var type in typeof(TDbContext).GetInterfaces().Where(i => i != typeof(IEfCoreDbContext) && typeof(IEfCoreDbContext).IsAssignableFrom(i)))
            {
                services.AddTransient(type, sp => sp.GetRequiredService<TDbContext>());
            }

            var options = new AbpDbContextRegistrationOptions();
            optionsBuilder(options);
            foreach (var repository in options.Repositories)
            {
                services.AddTransient(repository);
                foreach (var type in repository.GetInterfaces())
                {
                    services.AddTransient(type, sp => sp.GetRequiredService(repository));
                }
            }

            return services;
        }
    }

    public class AbpEntityFrameworkCoreModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddTransient(typeof(IDbContextProvider<>), typeof(DbContextProvider<>));
        }
    }
}

namespace Volo.Abp.EntityFrameworkCore.Modeling
{
    public class AbpModelBuilderConfigurationOptions(string tablePrefix, string schema)
    {
        public string TablePrefix { get; set; } = tablePrefix;

        public string Schema { get; set; } = schema;
    }

    public static class AbpEntityTypeBuilderExtensions
    {
        /// <summary>Maps the ABP base properties that the entity has; here that is the tenant column.</summary>
        public static void ConfigureByConvention(this EntityTypeBuilder b)
        {
            if (typeof(IMultiTenant).IsAssignableFrom(b.Metadata.ClrType))
            {
                b.Property<Guid?>(nameof(IMultiTenant.TenantId)).HasColumnName(nameof(IMultiTenant.TenantId));
            }
        }
    }
}

namespace Volo.Abp.Domain.Repositories.EntityFrameworkCore
{
    public class EfCoreRepository<TDbContext, TEntity, TKey>(IDbContextProvider<TDbContext> dbContextProvider) : IRepository<TEntity, TKey>
        where TDbContext : IEfCoreDbContext
        where TEntity : class
    {
        protected IDataFilter DataFilter => dbContextProvider.ServiceProvider.GetRequiredService<IDataFilter>();

        protected AsyncQueryableExecuter AsyncExecuter { get; } = new();

        public async Task<IQueryable<TEntity>> GetQueryableAsync() => (await dbContextProvider.GetDbContextAsync()).Set<TEntity>();

        public virtual Task<IQueryable<TEntity>> WithDetailsAsync() => GetQueryableAsync();

        /// <summary>The single match or null; more than one match throws.</summary>
        public async Task<TEntity> FindAsync(Expression<Func<TEntity, bool>> predicate, bool includeDetails = true)
        {
            var queryable = includeDetails ? await WithDetailsAsync() : await GetQueryableAsync();
            return await queryable.Where(predicate).SingleOrDefaultAsync();
        }

        public async Task<TEntity> InsertAsync(TEntity entity)
        {
            var dbContext = await dbContextProvider.GetDbContextAsync();
            dbContext.Set<TEntity>().Add(entity);
            // Saves at once on every insert in this stub; ABP's InsertAsync saves immediately only
            // when autoSave is true, otherwise when the unit of work completes.
            await dbContext.SaveChangesAsync();
            return entity;
        }
    }
}
