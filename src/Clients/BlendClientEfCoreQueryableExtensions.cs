/*
 * Optionally adds eager loading of each client's Group to a client query; the client repository's
 * detail query relies on this.
 */
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace Zalvotia.Ics.Blend.Clients;

public static class BlendClientEfCoreQueryableExtensions
{
    public static IQueryable<BlendClient> IncludeDetails(this IQueryable<BlendClient> queryable, bool include = true)
    {
        // With include false, the query comes back as given and Group is not loaded.
        if (!include)
        {
            return queryable;
        }

        return queryable
            .Include(x => x.Group);
    }
}
