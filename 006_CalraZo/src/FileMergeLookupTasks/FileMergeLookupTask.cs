using CalraZo.Base;
using System;

namespace FileMergeLookupTasks;

/// <summary>
/// Task for the lookup merge job, parameterised by FileMergeParam like the column and run jobs.
/// </summary>
internal class FileMergeLookupTask : RuleTasks.RuleTaskBase<CalraZo.Core.Params.FileMergeInputSheetParam>
{
	public FileMergeLookupTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
	{
	}

	/// <summary>
	/// Start returns a bool that the caller reads as success or failure.
	/// </summary>
	public override bool Start(Func<CalraZo.Base.Model.ReportProgress, bool> progress)
	{
		return true;
	}

	private bool Merge(Func<CalraZo.Base.Model.ReportProgress, bool> progress)
	{
		return true;
	}

	private NPOI.SS.UserModel.ISheet GetSheet(NPOI.SS.UserModel.IWorkbook workbook, string sheetName)
	{
		return null;
	}
}
