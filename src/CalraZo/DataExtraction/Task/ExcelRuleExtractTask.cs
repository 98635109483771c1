/*
 * Abstract generic base for rule extraction tasks; it adds no behavior of its own to
 * ConditionExcelTask.
 */
using CalraZo.Base;
using CalraZo.Core.ParamInterface;
using CalraZo.Core.Tasks;

namespace CalraZo.DataExtraction.Task;

/// <summary>
/// 批量文件规则提取Excel数据任务
/// </summary>
public abstract class ExcelRuleExtractTask<T> : ConditionExcelTask<T> where T : IQueryParam, new()
{
    /// <summary>
    /// Passes the document and file list straight to the base constructor.
    /// </summary>
    protected ExcelRuleExtractTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
    {
    }

}
