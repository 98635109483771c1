/*
 * Plugs nullable-bool rules into the shared column-replace flow.
 */
using ColumnReplaceRules;
using NPOI.SS.UserModel;
using CalraZo.Core.Rules.ContentReplaceRules;

namespace ExactBoolReplaceRules;

internal class ExactBoolColReplaceProvider : ColumnReplaceProvider<ExactBoolColReplaceRule, bool?>
{
    public ExactBoolColReplaceProvider(ExactBoolColReplaceRule rule) : base(rule)
    {
    }

    protected override ICell? GetCell(IRow row, int cellIndex)
    {
        // A negative index yields null, so the base returns false without creating a cell.
        if (cellIndex < 0)
            return null;

        return row.GetCell(cellIndex);
    }
}
