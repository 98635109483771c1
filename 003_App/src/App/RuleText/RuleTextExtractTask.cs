using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Rules.ContentMatchRules;
using CalraZo.Core.Tasks;
using CalraZo.Utils;
using System;
using System.Collections.Generic;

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
    /// that ExcelRuleExtractTask builds on.
    /// </summary>
    public override bool Start(Func<ReportProgress, bool> action)
    {
        return true;
    }

    /// <summary>
    /// 从Excel文件内记录获取多个键值对
    /// </summary>
    /// <param name="tableFileds"></param>
    /// <returns></returns>
    public List<Dictionary<string, FieldValue>> ExtractTextRows(string tableFileds)
    {
        // Each dictionary in the list stands for one extracted row, keyed by field name, so a
        // single file can yield several rows.
        return null;
    }
}
