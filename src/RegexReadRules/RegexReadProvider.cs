/*
 * Runs regex read rules through the shared regex read provider, adding nothing.
 */
using RegexReadProviders;

namespace RegexReadRules;

internal class RegexReadProvider : RegexReadBaseProvider<CalraZo.Core.Rules.ContentReadRules.RegexReadRule>
{
    public RegexReadProvider(CalraZo.Core.Rules.ContentReadRules.RegexReadRule rule) : base(rule)
    {
    }
}
