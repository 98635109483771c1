using CalraZo.Base;
using System;
using System.Collections.Generic;

namespace FileMergeSheetTasks;

/// <summary>
/// Uses FileMergeToSheetParam, the parameter type of the same-named-sheet and one-sheet documents.
/// </summary>
internal class FileMergeToSheetTask : RuleTasks.RuleTaskBase<CalraZo.Core.Params.FileMergeToSheetParam>
{
	public FileMergeToSheetTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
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

	private bool MergeToSheet(Func<CalraZo.Base.Model.ReportProgress, bool> progress)
	{
		return true;
	}

	/// <summary>
	/// Builds the output column list from the configured MergeOutputTable.
	/// </summary>
	private List<CalraZo.Base.TableFieldInfo> GetOutputFields(CalraZo.Core.Rules.Other.MergeOutputTable outputTable)
	{
		return null;
	}

	/// <summary>
	/// Separate path for merging by sheet name, next to MergeToSheet.
	/// </summary>
	private bool MergeBySheetName(Func<CalraZo.Base.Model.ReportProgress, bool> progress)
	{
		return true;
	}
}
