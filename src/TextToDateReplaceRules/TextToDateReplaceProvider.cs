/*
 * Replaces a cell's date with the rule's target date when it matches OrgText. The new value is
 * shown with TargetDateFormat, and the cell is coloured.
 */
using NPOI.SS.UserModel;
using CalraZo.Core.Providers;
using CalraZo.Core.Rules;
using CalraZo.Core.Rules.ContentReplaceRules;
using CalraZo.Utils.Utils;
using System.Globalization;
using CalraZo.Extensions;
using CalraZo.Styles;
using CalraZo.Core.Extensions;

namespace TextToDateReplaceRules
{
    /// <summary>
    /// 单元格的日期（日期单元格或可转为日期的文本）按查找内容的日期格式与查找内容相同时，替换为目标日期并按目标日期格式显示。
    /// </summary>
    internal class TextToDateReplaceProvider : ContentReplaceProvider<TextToDateReplaceRule>
    {
        public TextToDateReplaceProvider(TextToDateReplaceRule rule) : base(rule)
        {
        }

        public override bool ReplaceContent(IRow row, ICell cell)
        {
            if (cell == null || Rule.OrgText == null || Rule.Target == null)
                return false;

            // Numeric cells are read as dates; others are parsed from text, and a failed parse
            // gives null, which never equals the formatted OrgText.
            DateTime? value = cell.CellType == CellType.Numeric ? cell.DateCellValue
                : DateTime.TryParse(cell.ToString(), out var parsed) ? parsed : null;
            var orgFormat = DateTimeConst.Format(Rule.OrgDateFormat);
            // Both sides are formatted first, so with a format showing only year and month, any
            // day in that month matches.
            if (value?.ToString(orgFormat) != Rule.OrgText.Value.ToString(orgFormat))
                return false;

            // 数据格式化
            cell.CellStyle = row.Sheet.Workbook.CreateCellStyle().Add(s => s.CloneStyleFrom(cell.CellStyle));
            cell.CellStyle.SetDataFormat(row.Sheet.Workbook.CreateDataFormat().GetFormat(DateTimeConst.Format(Rule.TargetDateFormat)));
            cell.SetCellValue(Rule.Target.Value);
            SetColor(row, cell, Rule.BackgroundColor);
            return true;
        }
    }
}
