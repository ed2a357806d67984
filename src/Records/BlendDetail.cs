/*
 * Detail aggregate holding a record's Guid in RecordId, with no navigation.
 */
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.Blend.Records;

public class BlendDetail : AggregateRoot<Guid>
{
    public Guid RecordId { get; set; }
}
