using ColumnReplaceRules;
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Base.Extensions;
using CalraZo.Core.Rules.ContentReplaceRules;
using CalraZo.Utils;
using CalraZo.Extensions;
using CalraZo.Core.Extensions;
using CalraZo.Styles;
using System.Drawing;

namespace ExactDateReplaceRules;

/// <summary> Col的 可替换单元格的Provider </summary>
internal class ExactDateColReplaceProvider : ColumnReplaceProvider<ExactDateColReplaceRule, DateTime>
{
    public ExactDateColReplaceProvider(ExactDateColReplaceRule rule) : base(rule)
    {
    }

    /// <summary>
    /// Target dates before 1900-01-01 keep the base colour only, with no date format and no
    /// rewrite.
    /// </summary>
    protected override void SetColor(IRow row, ICell cell, Color? targetColor)
    {
        base.SetColor(row, cell, targetColor);
        if (Rule.Target < new DateTime(1900, 1, 1))
            return;

        // The value is read before the format is changed and written back after, so the stored
        // date stays the same while it shows as year-month-day. The cell gets its own copy of its
        // style, so other cells sharing the style keep their format.
        var dateTime = cell.DateCellValue ?? Rule.Target;
        cell.CellStyle = row.Sheet.Workbook.CreateCellStyle().Add(s => s.CloneStyleFrom(cell.CellStyle));
        cell.CellStyle.SetDataFormat(row.Sheet.Workbook.CreateDataFormat().GetFormat(DateTimeConst.Format(Rule.TargetDateFormat)));
        cell.SetCellValue(dateTime);
    }

    /// <summary>
    /// Same negative-index guard as the base class.
    /// </summary>
    protected override ICell? GetCell(IRow row, int cellIndex)
    {
        if (cellIndex < 0)
            return null;

        return row.GetCell(cellIndex);
    }
}
