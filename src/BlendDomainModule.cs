/*
 * An ABP module with no configuration or services of its own.
 */
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.Blend;

public class BlendDomainModule : AbpModule
{
}
