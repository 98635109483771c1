using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Rules.ContentMatchRules;
using CalraZo.Core.Tasks;
using CalraZo.Utils;
using System;
using CalraZo.Core.Providers;
using CalraZo.Core.Rules.ReadDataRules;
using NPOI.SS.UserModel;
using System.Collections.Generic;
using CalraZo.Utils.IO;

namespace App.RuleText;

/// <summary>
/// 文本提取任务
/// </summary>
internal class RuleTextExtractTask : ConditionExcelTask<RuleTextParam>
{
    public RuleTextExtractTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
    {
    }

    /// <summary>
    /// This is the task RuleTextDocument creates. It derives from ConditionExcelTask, the same base
    /// that ExcelRuleExtractTask builds on. The rows of all files go into one sheet.
    /// </summary>
    public override bool Start(Func<ReportProgress, bool> action)
    {
        var rows = new List<Dictionary<string, FieldValue>>();
        for (int i = 0; i < SrcFiles.Length; i++)
        {
            if (!action(new ReportProgress(SrcFiles.Length, i + 1, SrcFiles[i]))) return false;
            rows.AddRange(ExtractTextRows(SrcFiles[i]));
        }
        return WriteExtractRuleFile(rows, Param.ReadTexts ?? [], true, Param.TitleBackgroundColor, Param.ContentBackgroundColor, action);
    }

    /// <summary>
    /// 从Excel文件内记录获取多个键值对
    /// </summary>
    /// <param name="filePath">Excel文件路径</param>
    /// <returns></returns>
    public List<Dictionary<string, FieldValue>> ExtractTextRows(string filePath)
    {
        // Each dictionary in the list stands for one extracted row, keyed by field name, so a
        // single file can yield several rows: one for each data row of the chosen sheets
        // (SheetIndex, -1 for all) where some read rule finds text.
        var book = ExcelReaderHelper.OpenExcel(filePath);
        var rules = (Param.ReadTexts ?? []).OfType<ReadTextRule>().ToList();
        var rows = new List<Dictionary<string, FieldValue>>();
        foreach (var sheet in ChosenSheets(book, Param.SheetIndex))
        {
            for (int r = Math.Max(Param.StartRow - 1, 0); r <= sheet.LastRowNum; r++)
            {
                var row = rules.ToDictionary(rule => rule.FieldName ?? string.Empty, rule =>
                {
                    var text = FieldReadHelper.CellText(sheet.GetRow(r)?.GetCell(MatchHelper.LetterToNumber(rule.ColIndex))) ?? string.Empty;
                    return new FieldValue { Value = rule.ContentReadRules.Count == 0 ? text : RuleMatchHelper.MatchContent(rule.ContentReadRules, text) };
                });
                if (row.Values.Any(v => !string.IsNullOrEmpty(v.Value as string))) rows.Add(row);
            }
        }
        return rows;
    }
}
