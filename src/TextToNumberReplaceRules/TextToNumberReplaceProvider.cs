/*
 * Replaces a cell's number with the rule's target when it equals OrgText exactly, then colours the
 * cell.
 */
using NPOI.SS.UserModel;
using CalraZo.Core.Providers;
using CalraZo.Core.Rules;
using CalraZo.Core.Rules.ContentReplaceRules;
using System.Globalization;
using CalraZo.Extensions;
using CalraZo.Styles;
using System.Drawing;

namespace TextToNumberReplaceRules;

/// <summary>
/// 单元格的数值（数值单元格或可转为数值的文本）等于查找内容时替换为目标数值。
/// </summary>
internal class TextToNumberReplaceProvider : ContentReplaceProvider<TextToNumberReplaceRule>
{
    public TextToNumberReplaceProvider(TextToNumberReplaceRule rule) : base(rule)
    {
    }

    public override bool ReplaceContent(IRow row, ICell cell)
    {
        if (cell == null || Rule.OrgText == null || Rule.Target == null)
            return false;

        // Numeric cells give their value; others are parsed from text, and a failed parse gives
        // null, which never equals OrgText because OrgText was checked non-null above.
        double? value = cell.CellType == CellType.Numeric ? cell.NumericCellValue
            : double.TryParse(cell.ToString(), out var parsed) ? parsed : null;
        // This is exact floating-point equality with no tolerance.
        if (value != Rule.OrgText)
            return false;

        cell.SetCellValue(Rule.Target.Value);
        SetColor(row, cell, Rule.BackgroundColor);
        return true;
    }
}
