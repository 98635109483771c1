/*
 * Validates the value beside each keyword match in the selected sheets and, when IsQuerySubField
 * is set, the same column in the rows beneath the keyword.
 */
using FieldValueRules;
using CalraZo.Core.Rules.ContentValidateRule;

namespace FieldValueMatchRules;

/// <summary>
/// 关键字定位的字段值（查询子字段时还有其下关键字列为空的各行）须满足验证模式。
/// </summary>
internal class FieldValueMatchValidateProvider : FieldValueProvider<FieldValueMathcValidateRule>
{
    public FieldValueMatchValidateProvider(FieldValueMathcValidateRule rule) : base(rule)
    {
    }

    public override bool Validate(NPOI.SS.UserModel.IWorkbook workbook, string filePath)
    {
        base.Validate(workbook, filePath);
        foreach (var sheet in GetSheets(workbook))
        {
            // Fields are materialized first because MatchRow can add blank cells to rows that
            // FindFields would still be enumerating.
            foreach (var (key, value) in FindFields(sheet, Rule.KeyWord, string.Empty, Rule.ColIndex, Rule.IsObscure).ToList())
            {
                // Uses the found value cell's column, or the column right after the keyword when
                // none was found.
                var column = (value?.ColumnIndex ?? key.ColumnIndex + 1).ToString();
                MatchRow(key.Row, column, Rule.ConstValue);
                // Walks down while rows exist, the keyword column is blank and ValidateEmptyRow
                // passes, stopping at the first row that fails any of these.
                for (int i = key.RowIndex + 1; Rule.IsQuerySubField && sheet.GetRow(i) is { } row
                     && string.IsNullOrWhiteSpace(row.GetCell(key.ColumnIndex)?.ToString()) && ValidateEmptyRow(row); i++)
                    MatchRow(row, column, Rule.ConstValue);
            }
        }
        return Results.Count == 0;
    }
}
