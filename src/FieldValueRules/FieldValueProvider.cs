/*
 * Base for field-value validation. MatchRow resolves a column given as text, reads and trims that
 * cell, and checks it under the rule's mode: NotNull, or equality with a constant. A failure
 * records a result naming the sheet and the cell.
 */
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Core;
using CalraZo.Core.Rules;
using CalraZo.Utils.Utils;
using CalraZo.Core.Rules.ContentValidateRule;
using SheetRules;

namespace FieldValueRules;

/// <summary>
/// Base class for field-value rules. It resolves a column given as a number or as a column name.
/// </summary>
internal abstract class FieldValueProvider<T> : SheetValidateProvider<T>
    where T : FieldValueValidateRule, new()
{
    protected FieldValueProvider(T rule) : base(rule)
    {
    }

    /// <summary>
    /// 检查行中指定单元格的值：非空验证时须非空，常量值验证时须等于常量值；不满足时标出单元格并记录结果。
    /// </summary>
    protected bool MatchRow(IRow sheetRow, string cell, string expectedValue)
    {
        ICell? targetCell = GetCell();
        var value = targetCell?.ToString()?.Trim();
        var matched = Rule.ValidateMode == FieldValueValidate.NotNull ? !string.IsNullOrEmpty(value) : value == expectedValue;
        if (!matched)
            AddResult(sheetRow.Sheet.SheetName, targetCell, Rule.ValidateMode == FieldValueValidate.NotNull ? "字段值为空" : $"字段值不等于'{expectedValue}'");
        return matched;

        // A numeric string is a 0-based index; other text goes through ChineseAphabet, ToLowerWord
        // and ToNumber, and an empty or null step gives no cell. That fails NotNull, and fails
        // equality unless the expected value is null.
        ICell? GetCell()
        {
            // 单元格
            if(int.TryParse(cell, out var result))
                return sheetRow.GetCell(result, MissingCellPolicy.CREATE_NULL_AS_BLANK);

            // 转换为列名
            var cellIndex = cell.ChineseAphabet();
            if (string.IsNullOrEmpty(cellIndex))
                return null;
            var cellNameIndex = cellIndex.ToLowerWord().ToNumber();
            if(cellNameIndex == null)
                return null;

            return sheetRow.GetCell(cellNameIndex.Value, MissingCellPolicy.CREATE_NULL_AS_BLANK);
        }
    }
}
