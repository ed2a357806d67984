/*
 * Month plan aggregate that carries nothing but its Guid id.
 */
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.Blend.Plans;

public class BlendMonthPlan : AggregateRoot<Guid>
{
}
