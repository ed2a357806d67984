/*
 * Client repository adding a lookup by device number and a device-number list.
 */
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Blend.Clients;

public interface IBlendClientRepository : IRepository<BlendClient, Guid>
{
    Task<BlendClient> GetAsync(string deviceNo);

    Task<string[]> GetClientCodeArray();
}
