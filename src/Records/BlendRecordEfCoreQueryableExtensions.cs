/*
 * Leaves a record query unchanged whatever the include flag, so no eager loading is added to
 * records.
 */
using Zalvotia.Ics.Blend.Records;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Linq.Dynamic.Core;

namespace Zalvotia.Ics.Blend.Records;

public static class BlendRecordEfCoreQueryableExtensions
{
    public static IQueryable<BlendRecord> IncludeDetails(this IQueryable<BlendRecord> queryable, bool include = true)
    {
        return queryable;
    }
}
