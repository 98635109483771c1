/*
 * Shared base for sheet-level validation. GetSheets picks the sheets to check, and FindFields
 * scans a sheet for keyword cells and pairs each with its value cell; subclasses use both and
 * record results.
 */
using NPOI.SS.UserModel;
using CalraZo.Core.Providers;
using CalraZo.Core.Rules.ContentValidateRule;
using CalraZo.Utils.IO;

namespace SheetRules;

/// <summary>
/// Base class for sheet-level validation.
/// </summary>
internal abstract class SheetValidateProvider<T> : ContentValidateProvider<T>
    where T : SheetValidateRule, new()
{
    protected SheetValidateProvider(T rule) : base(rule)
    {
    }

    /// <summary>
    /// The only check here is that the sheet exists.
    /// </summary>
    protected bool ValidateSheet(ISheet? sheet)
    {
        if (sheet == null)
            return false;

        return true;
    }

    /// <summary>
    /// 要校验的工作表：表名清单中的表，清单为空时为全部工作表。
    /// </summary>
    protected IEnumerable<ISheet> GetSheets(IWorkbook workbook)
    {
        // An empty or null name list selects every sheet; otherwise names must match exactly.
        return workbook.GetSheetIter()
            .Where(s => Rule.SheetNames is not { Length: > 0 } || Rule.SheetNames.Contains(s.SheetName));
    }

    /// <summary>
    /// 查找字段：在查询列（为空为所有列）中文本为关键字之一（模糊匹配时含有关键字，多个关键字以'|'分隔）的单元格，
    /// 字段值为同一行取值列的单元格，未设置取值列时为其右侧第一个非空单元格。
    /// </summary>
    protected static IEnumerable<(ICell Key, ICell? Value)> FindFields(ISheet sheet, string keyWord, string keyCol, string valueCol,
        bool obscure, int endRow = int.MaxValue)
    {
        // Example: "Name| Code" gives the keys "Name" and "Code". An empty keyword gives no keys,
        // so no field is found.
        var keys = (keyWord ?? string.Empty).Split(['|'], StringSplitOptions.RemoveEmptyEntries).Select(k => k.Trim()).ToArray();
        var keyIndex = MatchHelper.LetterToNumber(keyCol);
        var valueIndex = MatchHelper.LetterToNumber(valueCol);
        // endRow is a 0-based inclusive row index, capped at the sheet's last row.
        for (int i = 0; i <= Math.Min(sheet.LastRowNum, endRow); i++)
        {
            var row = sheet.GetRow(i);
            if (row == null) continue;
            // A negative key column means any column. The cells are copied before the scan.
            foreach (var cell in row.Cells.Where(c => keyIndex < 0 || c.ColumnIndex == keyIndex).ToList())
            {
                var text = cell.ToString()?.Trim() ?? string.Empty;
                if (!keys.Any(k => obscure ? text.Contains(k) : text == k)) continue;
                // With a resolved value column, the cell there is used, which is null if missing;
                // otherwise the first non-blank cell right of the key.
                yield return (cell, valueIndex >= 0 ? row.GetCell(valueIndex)
                    : row.Cells.FirstOrDefault(c => c.ColumnIndex > cell.ColumnIndex && !string.IsNullOrWhiteSpace(c.ToString())));
            }
        }
    }
}
