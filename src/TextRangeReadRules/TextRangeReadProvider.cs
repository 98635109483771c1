/*
 * Reads a substring of the content: CheckArgument rejects a negative StartLocation, and
 * MatchResult cuts from StartLocation for CutLength characters.
 */
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Core;
using CalraZo.Core.Providers;
using CalraZo.Core.Rules.ContentReadRules;
using CalraZo.Utils.Utils;

namespace TextRangeReadRules;

internal class TextRangeReadProvider : TextMatchProvider<TextRangReadRule>
{
    public TextRangeReadProvider(TextRangReadRule rule) : base(rule)
    {
    }

    protected override void CheckArgument()
    {
        if (MatchRule.StartLocation < 0)
            throw new ArgumentOutOfRangeException(nameof(MatchRule.StartLocation));
    }

    /// <summary>
    /// 从开始位置截取指定长度的文本，长度少于1时截至文本结束；开始位置超出文本时为 null。
    /// </summary>
    public override string? MatchResult(string content)
    {
        CheckArgument();
        if (content == null || MatchRule.StartLocation >= content.Length) return null;
        var rest = content.Substring(MatchRule.StartLocation);
        // Example: content "abcdef" with start 2 gives "cde" for CutLength 3 and "cdef" for 0 or
        // 10; a start of 6 or more gives null.
        return MatchRule.CutLength < 1 || MatchRule.CutLength >= rest.Length ? rest : rest.Substring(0, MatchRule.CutLength);
    }
}
