/*
 * Collects every keyword field across the selected sheets and reports each one whose trimmed value
 * differs from the first field's value. The rule passes when Results is empty.
 */
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core;
using CalraZo.Core.Rules.ContentValidateRule;
using CalraZo.Utils.Utils;
using SheetRules;

namespace FieldValueEqualRules;

/// <summary>
/// 字段关键字在各工作表中定位的所有字段值须一致，与第一个值不同的字段被标出。
/// </summary>
internal class FieldValueEqualValidateProvider : SheetValidateProvider<FieldValueEqualValidateRule>
{
    public FieldValueEqualValidateProvider(FieldValueEqualValidateRule rule) : base(rule)
    {
    }

    public override bool Validate(IWorkbook workbook, string filePath)
    {
        base.Validate(workbook, filePath);
        var fields = GetSheets(workbook).SelectMany(sheet => FindFields(sheet, Rule.KeyWord, string.Empty, string.Empty, false)).ToList();
        // With no fields, first is null and the loop is empty. A missing value cell compares as
        // null.
        var first = fields.FirstOrDefault().Value?.ToString()?.Trim();
        foreach (var (key, value) in fields.Skip(1))
        {
            if (value?.ToString()?.Trim() != first)
                AddResult(key.Sheet.SheetName, value ?? key, $"字段值与'{first}'不一致");
        }

        return Results.Count == 0;
    }
}
