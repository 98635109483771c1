/*
 * Runs range read rules through the shared regex-based read provider without adding behaviour.
 */
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Core.Rules.ContentReadRules;
using CalraZo.Utils.Utils;
using RegexReadProviders;

namespace RangeReadRules;

internal class RangeReadProvider : RegexReadBaseProvider<RangReadRule>
{
    public RangeReadProvider(RangReadRule rule) : base(rule)
    {
    }
}
