using ColumnReplaceRules;
using NPOI.SS.UserModel;
using CalraZo.Core.Rules.ContentReplaceRules;
using CalraZo.Extensions;

namespace ExactNumberChangeReplaceRules;

/// <summary>
/// Logs each rate change with its value before and after.
/// </summary>
internal class ExactNumberChangeColReplaceProvider : ColumnReplaceProvider<ExactNumberChangeColReplaceRule, double?>
{
    public ExactNumberChangeColReplaceProvider(ExactNumberChangeColReplaceRule rule) : base(rule)
    {
    }

    public override bool ReplaceContent(IRow row, ICell cell, ConditionReplaceRule parentRule)
    {
        // The value must be read before the base replacement runs.
        var beforeValue = cell.NumericCellValue;
        if (!base.ReplaceContent(row, cell, parentRule))
            return false;

        var afterValue = cell.NumericCellValue;
        var msg = $"租金率，初始值={beforeValue}，修改后={afterValue} 脚本修改列为[ {Rule.Col} ] 规则关联规则为[ {parentRule} ]" + cell.ExcelCellIdentity();
        "error.log".AddLog(msg);
        return true;
    }
}
