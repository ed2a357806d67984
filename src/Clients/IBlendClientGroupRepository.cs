/*
 * Repository for client groups with only the generic find and insert.
 */
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Blend.Clients;

public interface IBlendClientGroupRepository : IRepository<BlendClientGroup, Guid>
{
}
