/*
 * Passes as soon as any sheet has a row that passes ValidateEmptyRow. Otherwise it records one
 * workbook-wide result and fails, which also covers a workbook with no sheets.
 */
using NPOI.SS.UserModel;
using CalraZo.Core.Providers;
using CalraZo.Core.Rules.ContentValidateRule;

namespace NotNullWorkbookRules;

/// <summary>
/// 工作簿没有工作表或所有工作表都没有内容时校验失败。
/// </summary>
internal class NotNullWorkbookValidateProvider : ContentValidateProvider<NotNullWorkbookValidateRule>
{
    public NotNullWorkbookValidateProvider(NotNullWorkbookValidateRule rule) : base(rule)
    {
    }

    public override bool Validate(IWorkbook workbook, string filePath)
    {
        base.Validate(workbook, filePath);
        foreach (ISheet sheet in workbook)
        {
            // Rows between FirstRowNum and LastRowNum can be missing, so null rows are skipped.
            for (int i = sheet.FirstRowNum; i <= sheet.LastRowNum; i++)
            {
                IRow? row = sheet.GetRow(i);
                if (row != null && ValidateEmptyRow(row))
                    return true;
            }
        }

        AddResult(string.Empty, null, "工作簿内容为空");
        return false;
    }
}
