/*
 * Returns a month plan query unchanged whatever the include flag, so nothing is eagerly loaded.
 */
using System.Linq;

namespace Zalvotia.Ics.Blend.Plans;
public static class BlendMonthPlanEfCoreQueryableExtensions
{
    public static IQueryable<BlendMonthPlan> IncludeDetails(this IQueryable<BlendMonthPlan> queryable, bool include = true)
    {
        return queryable;
    }
}
