/*
 * Plugs string rules into the shared column-replace flow, keeping the base cell lookup and value.
 */
using ColumnReplaceRules;
using CalraZo.Core.Rules.ContentReplaceRules;

namespace ExactStringReplaceRules;

internal class ExactStringColReplaceProvider : ColumnReplaceProvider<ExactStringColReplaceRule, string>
{
    public ExactStringColReplaceProvider(ExactStringColReplaceRule rule) : base(rule)
    {
    }
}
