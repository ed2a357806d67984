/*
 * Generic repository for details, with no extra queries.
 */
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Blend.Records;

public interface IBlendDetailRepository : IRepository<BlendDetail, Guid>
{
}
