/*
 * Returns a close query as given; the include flag has no effect.
 */
using System.Linq;

namespace Zalvotia.Ics.Blend.Records;

public static class BlendCloseEfCoreQueryableExtensions
{
    public static IQueryable<BlendClose> IncludeDetails(this IQueryable<BlendClose> queryable, bool include = true)
    {
        return queryable;
    }
}
