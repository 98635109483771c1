using CalraZo.Base;
using System;

namespace FileMergeRuleTasks;

/// <summary>
/// Shares FileMergeParam with the lookup task, so both read the same panel settings.
/// </summary>
internal class FileMergeRunTask : RuleTasks.RuleTaskBase<CalraZo.Core.Params.FileMergeParam>
{
	public FileMergeRunTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
	{
	}

	/// <summary>
	/// 由文档指定的合并方式。
	/// </summary>
	public CalraZo.Core.FileMergeMode MergeMode { get; set; }

	public override bool Start(Func<CalraZo.Base.Model.ReportProgress, bool> progress)
	{
		return true;
	}

	private bool Merge(Func<CalraZo.Base.Model.ReportProgress, bool> progress)
	{
		return true;
	}
}
