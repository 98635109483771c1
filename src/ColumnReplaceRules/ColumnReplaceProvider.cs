using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Core;
using CalraZo.Core.Providers;
using CalraZo.Core.Rules.ContentReplaceRules;
using CalraZo.Utils;
using CalraZo.Utils.Utils;

namespace ColumnReplaceRules;

/// <summary> Col的 可替换单元格的Provider </summary>
/// <typeparam name="TRule">继承ExactColReplaceRule的规则</typeparam>
/// <typeparam name="TData">可匹配的数据类型，即ExactColReplaceRule的泛型</typeparam>
internal abstract class ColumnReplaceProvider<TRule, TData> : ContentReplaceParentProvider<TRule>
    where TRule : ExactColReplaceRule<TData>
{
    protected ColumnReplaceProvider(TRule rule) : base(rule)
    {
    }

    /// <summary>
    /// Without a condition rule the column is set all the same.
    /// </summary>
    public override bool ReplaceContent(IRow row, ICell cell)
    {
        return ReplaceContent(row, cell, null);
    }

    public override bool ReplaceContent(IRow row, ICell cell, ConditionReplaceRule parentRule)
    {
        // A column that cannot be resolved becomes -1, which GetCell treats as no cell, and the
        // method returns false.
        var index = MatchHelper.LetterToNumber(Rule.Col);
        ICell? targetCell = GetCell(row, index) ?? (index < 0 ? null : row.CreateCell(index));
        if (targetCell == null)
            return false;

        var value = NewValue(row);
        if (value == null)
            return false;
        if (Rule.IsAnnotations && !string.IsNullOrEmpty(targetCell.ToString()))
            Annotate(targetCell, targetCell.ToString());
        SetCellValue(targetCell, value);

        ApplyCellStyle(row, targetCell, parentRule);
        return true;
    }

    protected virtual ICell? GetCell(IRow row, int cellIndex)
    {
        if (cellIndex < 0)
            return null;

        return row.GetCell(cellIndex);
    }

    /// <summary>
    /// The value written into the column: the rule's Target, or one computed by a subclass;
    /// null writes nothing.
    /// </summary>
    protected virtual object? NewValue(IRow row) => Rule.Target;

    /// <summary>
    /// Colours the replaced cell with the rule's background colour; subclasses add formats.
    /// </summary>
    protected virtual void ApplyCellStyle(IRow row, ICell cell, ConditionReplaceRule parentRule)
    {
        SetColor(row, cell, Rule.BackgroundColor);
    }

    /// <summary>
    /// 以批注保留单元格的原始内容。
    /// </summary>
    private static void Annotate(ICell cell, string original) => cell.SetNote("原始内容：" + original);
}
