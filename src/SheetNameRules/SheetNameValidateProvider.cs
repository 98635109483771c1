/*
 * Reports each name in the rule's sheet list that the workbook lacks, one result per distinct
 * name, and passes when Results is empty.
 */
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Core.Providers;
using CalraZo.Utils.Utils;
using System.Text.RegularExpressions;
using CalraZo.Core.Rules.ContentValidateRule;

namespace SheetNameRules;

/// <summary>
/// 工作表名称是否规范：表名清单中的每个工作表都须存在
/// </summary>
internal class SheetNameValidateProvider : ContentValidateProvider<SheetNameValidateRule>
{
    public SheetNameValidateProvider(SheetNameValidateRule rule) : base(rule)
    {
    }

    public override bool Validate(IWorkbook workbook, string filePath)
    {
        base.Validate(workbook, filePath);
        // A null list is treated as empty, so nothing is reported.
        foreach (var name in (Rule.SheetNames ?? []).Except(GetSheetNames(workbook)))
            AddResult(name, null, $"缺少工作表{name}");

        return Results.Count == 0;
    }
}
