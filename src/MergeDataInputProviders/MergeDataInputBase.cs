/*
 * Serves as the base for providers that combine a row from the main sheet with its matching row
 * from the reference sheet. Subclasses implement InputValue. CopyColumns copies a lettered column
 * range from one row into the other.
 */
using NPOI.SS.UserModel;
using CalraZo.Core.RuleInterface;
using CalraZo.Core.Rules.MergeReadRules;
using CalraZo.Core.Providers;

namespace MergeDataInputProviders;

/// <summary>
/// 主表与参照Excel合并输入规则实现类。
/// </summary>
internal abstract class MergeDataInputBase<T>(T rule) : IExcelMergeDataInputProvider where T : InputColumnDataRule
{
    /// <inheritdoc />
    public abstract bool InputValue(IRow mainRow, IRow anchorRow);

    public T? Rule { get; private set; } = rule;

    /// <summary>
    /// 把 from 行从开始列到结束列的单元格（值与类型）复制到 to 行；列无效时不复制并返回 false。
    /// </summary>
    protected static bool CopyColumns(IRow to, IRow from, string startCol, string endCol)
    {
        int start = MatchHelper.LetterToNumber(startCol), end = MatchHelper.LetterToNumber(endCol);
        // A negative start, or an end smaller than the start, returns false before any cell is
        // touched.
        if (start < 0 || end < start) return false;
        for (int c = start; c <= end; c++)
        {
            var source = from.GetCell(c);
            // The target cell is created when it is missing, so every column in the range ends up
            // with a cell.
            var target = to.GetCell(c) ?? to.CreateCell(c);
            // A formula cell is copied as its cached result, so the target receives a value, not
            // the formula. A missing source cell clears the target. String, error and other types
            // are copied as their ToString text.
            var type = source == null ? CellType.Blank : source.CellType == CellType.Formula ? source.CachedFormulaResultType : source.CellType;
            if (type == CellType.Numeric) target.SetCellValue(source.NumericCellValue);
            else if (type == CellType.Boolean) target.SetCellValue(source.BooleanCellValue);
            else if (type == CellType.Blank) target.SetBlank();
            else target.SetCellValue(source.ToString());
        }
        return true;
    }
}
