/*
 * Plugs nullable-double rules into the shared column-replace flow.
 */
using ColumnReplaceRules;
using NPOI.SS.UserModel;
using CalraZo.Core.Rules.ContentReplaceRules;

namespace ExactNumberReplaceRules;

internal class ExactNumberColReplaceProvider : ColumnReplaceProvider<ExactNumberColReplaceRule, double?>
{
    public ExactNumberColReplaceProvider(ExactNumberColReplaceRule rule) : base(rule)
    {
    }

    protected override ICell? GetCell(IRow row, int cellIndex)
    {
        if (cellIndex < 0)
            return null;

        // A missing cell returns null here, and the base then creates it at this index.
        return row.GetCell(cellIndex);
    }
}
