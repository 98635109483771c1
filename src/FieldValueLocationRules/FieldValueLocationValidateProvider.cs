/*
 * Checks cells of one fixed row in each selected sheet with MatchRow. The column comes from
 * ColIndex, or from every column up to LastCellNum when ColIndex is blank.
 */
using FieldValueRules;
using CalraZo.Core.Providers;
using CalraZo.Core.Rules.ContentValidateRule;

namespace FieldValueLocationRules;

/// <summary>
/// 取值行与取值列定位的单元格须满足验证模式。
/// </summary>
internal class FieldValueLocationValidateProvider : FieldValueProvider<FieldValueLocationValidateRule>
{
    public FieldValueLocationValidateProvider(FieldValueLocationValidateRule rule) : base(rule)
    {
    }

    public override bool Validate(NPOI.SS.UserModel.IWorkbook workbook, string filePath)
    {
        base.Validate(workbook, filePath);
        foreach (var sheet in GetSheets(workbook))
        {
            // RowIndex is 1-based, so RowIndex 3 reads row index 2. A missing row is reported
            // instead of checked.
            var row = sheet.GetRow(Rule.RowIndex - 1);
            if (row == null)
                AddResult(sheet.SheetName, null, $"第{Rule.RowIndex}行不存在");
            else if (string.IsNullOrWhiteSpace(Rule.ColIndex))
                for (int c = 0; c < row.LastCellNum; c++) MatchRow(row, c.ToString(), Rule.ConstValue);
            else
                MatchRow(row, MatchHelper.LetterToNumber(Rule.ColIndex).ToString(), Rule.ConstValue);
        }
        return Results.Count == 0;
    }
}
