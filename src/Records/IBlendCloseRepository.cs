/*
 * Generic repository for closes, with no extra queries.
 */
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Blend.Records;

public interface IBlendCloseRepository : IRepository<BlendClose, Guid>
{
}
