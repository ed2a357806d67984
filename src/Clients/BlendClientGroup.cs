/*
 * Group aggregate with only its Guid id, which clients reference.
 */
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.Blend.Clients;

public class BlendClientGroup : AggregateRoot<Guid>
{
}
