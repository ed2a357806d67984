/*
 * Client aggregate holding a device number, an optional tenant id and one group.
 */
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.Blend.Clients;

public class BlendClient : AggregateRoot<Guid>, IMultiTenant
{
    public Guid? TenantId { get; set; }

    public string DeviceNo { get; set; }

    public BlendClientGroup Group { get; set; }
}
