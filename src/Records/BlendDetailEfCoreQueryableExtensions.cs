/*
 * Returns a detail query as given; the include flag has no effect.
 */
using System.Linq;

namespace Zalvotia.Ics.Blend.Records;

public static class BlendDetailEfCoreQueryableExtensions
{
    public static IQueryable<BlendDetail> IncludeDetails(this IQueryable<BlendDetail> queryable, bool include = true)
    {
        return queryable;
    }
}
