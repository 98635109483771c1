using CalraZo.Base;
using CalraZo.Core.ParamInterface;
using CalraZo.Core.Tasks;

namespace RuleTasks;

/// <summary>
/// 按规则参数输出一个结果文件的任务基类。
/// </summary>
public abstract class RuleTaskBase<T> : ExcelOutSingFileTask<T> where T : ISingleFileOutputParam, new()
{
    protected RuleTaskBase(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
    {
    }
}
