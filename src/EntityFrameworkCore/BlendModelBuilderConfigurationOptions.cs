/*
 * Carries the table prefix and schema used by ConfigureBlend; by default the prefix is empty and
 * the schema is null, both passed to the ABP base.
 */
using Volo.Abp.EntityFrameworkCore.Modeling;

namespace Zalvotia.Ics.Blend.EntityFrameworkCore;

public class BlendModelBuilderConfigurationOptions : AbpModelBuilderConfigurationOptions
{
    public BlendModelBuilderConfigurationOptions(
        string tablePrefix = "",
        string schema = null)
        : base(
            tablePrefix, 
            schema)
    {

    }
}
