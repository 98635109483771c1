/*
 * Column replacement that computes its value from another column: NewValue reads OrgCol's number
 * and changes it by Target, and the base class writes the result into Col.
 */
using ColumnReplaceRules;
using NPOI.SS.UserModel;
using CalraZo.Core.Rules.ContentReplaceRules;
using CalraZo.Extensions;
using CalraZo.Core;
using CalraZo.Core.Providers;

namespace ExactNumberChangeReplaceRules;

/// <summary>
/// Changes the number read from OrgCol by a percent or by a value and writes it into Col.
/// </summary>
internal class ExactNumberChangeColReplaceProvider : ColumnReplaceProvider<ExactNumberChangeColReplaceRule, double?>
{
    public ExactNumberChangeColReplaceProvider(ExactNumberChangeColReplaceRule rule) : base(rule)
    {
    }

    protected override object? NewValue(IRow row)
    {
        var cell = row.GetCell(MatchHelper.LetterToNumber(Rule.OrgCol));
        // Numeric cells, or formulas cached as numbers, give their number; others are parsed from
        // text, and a failure returns null so nothing is written.
        double? original = cell?.CellType == CellType.Numeric || cell?.CellType == CellType.Formula && cell.CachedFormulaResultType == CellType.Numeric
            ? cell.NumericCellValue
            : double.TryParse(cell?.ToString(), out var parsed) ? parsed : null;
        if (original == null || Rule.Target == null) return null;
        // Example: 200 with Target 10 gives 220 in Percent mode and 210 otherwise.
        return Rule.ChangeMode == NumberChangeMode.Percent ? original.Value * (1 + Rule.Target.Value / 100) : original.Value + Rule.Target.Value;
    }
}
