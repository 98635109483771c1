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
    /// Only the overload that takes a condition rule is supported.
    /// </summary>
    public override bool ReplaceContent(IRow row, ICell cell)
    {
        throw new NotSupportedException();
    }

    public override bool ReplaceContent(IRow row, ICell cell, ConditionReplaceRule parentRule)
    {
        // A column that cannot be resolved becomes -1, which GetCell treats as no cell, and the
        // method returns false.
        ICell? targetCell = GetCell(row, MatchHelper.LetterToNumber(Rule.Col));
        if (targetCell == null)
            return false;

        SetCellValue(targetCell, Rule.Target);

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
    /// Hook for subclasses. The base class does nothing.
    /// </summary>
    protected virtual void ApplyCellStyle(IRow row, ICell cell, ConditionReplaceRule parentRule)
    {
        // nothing
    }
}
