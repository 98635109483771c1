/*
 * Validates that every sheet named in the rule exists and that each selected sheet has at least
 * one row passing ValidateEmptyRow from the content start onward.
 */
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Core.Rules.ContentValidateRule;
using SheetRules;
using CalraZo.Utils.IO;

namespace NotEmptySheetRules;

/// <summary>
/// 要校验的每个工作表在表头结束行之后须有非空行；表名清单中的表须存在。
/// </summary>
internal class NotEmptySheetValidateProvider : SheetValidateProvider<NotEmptySheetValidateRule>
{
    public NotEmptySheetValidateProvider(NotEmptySheetValidateRule rule) : base(rule)
    {
    }

    public override bool Validate(IWorkbook workbook, string filePath)
    {
        base.Validate(workbook, filePath);
        // Except also drops duplicate names, so each missing sheet is reported once.
        foreach (var name in (Rule.SheetNames ?? []).Except(GetSheetNames(workbook)))
            AddResult(name, null, $"工作表{name}不存在");

        foreach (var sheet in GetSheets(workbook))
        {
            // 表头在第一行时表头结束行为2，内容从第2行（下标1）开始。
            var hasContent = sheet.GetRowIter(Math.Max(Rule.StartRow - 1, 0)).Any(ValidateEmptyRow);
            if (!hasContent)
                AddResult(sheet.SheetName, null, $"工作表{sheet.SheetName}内容为空");
        }

        return Results.Count == 0;
    }
}
