/*
 * Returns a client group query as is, whatever the include flag, so no related data is eagerly
 * loaded.
 */
using System.Linq;

namespace Zalvotia.Ics.Blend.Clients;
public static class BlendClientGroupEfCoreQueryableExtensions
{
    public static IQueryable<BlendClientGroup> IncludeDetails(this IQueryable<BlendClientGroup> queryable, bool include = true)
    {
        return queryable;
    }
}
