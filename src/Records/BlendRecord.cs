/*
 * Per-device production record with an optional tenant, a production time and a qualified flag;
 * the three non-tenant fields are indexed.
 */
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.Blend.Records;

public class BlendRecord : AggregateRoot<Guid>, IMultiTenant
{
    public Guid? TenantId { get; set; }

    public string DeviceNo { get; set; }

    public DateTime ProdTime { get; set; }

    public bool IsQualified { get; set; }
}
