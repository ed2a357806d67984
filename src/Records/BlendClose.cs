/*
 * Close aggregate that carries nothing but its Guid id.
 */
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.Blend.Records;

public class BlendClose : AggregateRoot<Guid>
{
}
