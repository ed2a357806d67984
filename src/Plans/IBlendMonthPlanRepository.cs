/*
 * Generic repository for month plans, with no extra queries.
 */
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Blend.Plans;

public interface IBlendMonthPlanRepository : IRepository<BlendMonthPlan, Guid>
{
}
