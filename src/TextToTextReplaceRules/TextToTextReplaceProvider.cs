/*
 * Writes the replaced text and colours the cell only when something matched. Otherwise it returns
 * false and leaves the cell untouched.
 */
using NPOI.SS.UserModel;
using CalraZo.Core.Providers;
using CalraZo.Core.Rules;
using CalraZo.Core.Rules.ContentReplaceRules;
using System.Globalization;
using System.Text.RegularExpressions;
using CalraZo.Extensions;
using CalraZo.Styles;

namespace TextToTextReplaceRules;

/// <summary>
/// 模糊匹配时替换文本中出现的查找内容，否则文本与查找内容相同时整体替换；可忽略大小写。
/// </summary>
internal class TextToTextReplaceProvider : ContentReplaceProvider<TextToTextReplaceRule>
{
    public TextToTextReplaceProvider(TextToTextReplaceRule rule) : base(rule)
    {
    }

    public override bool ReplaceContent(IRow row, ICell cell)
    {
        // Empty cells and an empty OrgText are skipped, since an empty search text would be found
        // in every value.
        var value = cell?.ToString();
        if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(Rule.OrgText))
            return false;

        var comparison = Rule.IgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
        string result;
        if (Rule.FuzzyMatching)
        {
            if (value.IndexOf(Rule.OrgText, comparison) < 0)
                return false;
            // OrgText is escaped so it matches literally, and '$' in Target is doubled so it is
            // not read as a group reference; for example, Target "$1" is written as "$1".
            result = Regex.Replace(value, Regex.Escape(Rule.OrgText), (Rule.Target ?? string.Empty).Replace("$", "$$"),
                Rule.IgnoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
        }
        else
        {
            if (!string.Equals(value, Rule.OrgText, comparison))
                return false;
            result = Rule.Target ?? string.Empty;
        }

        cell.SetCellValue(result);
        SetColor(row, cell, Rule.BackgroundColor);
        return true;
    }
}
