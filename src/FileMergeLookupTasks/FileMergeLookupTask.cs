/*
 * Fills a lookup workbook from source files. Rows of the input workbook are indexed by their
 * condition-column text. Each source row with a matching key has the input rules write into the
 * indexed row. The input workbook is then written to the target file. Returning false from the
 * progress callback stops before the next file and yields false.
 */
using CalraZo.Base;
using System;
using CalraZo.Utils.IO;

namespace FileMergeLookupTasks;

internal class FileMergeLookupTask : RuleTasks.RuleTaskBase<CalraZo.Core.Params.FileMergeInputSheetParam>
{
	public FileMergeLookupTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
	{
	}

	public override bool Start(Func<CalraZo.Base.Model.ReportProgress, bool> progress)
	{
		return Merge(progress);
	}

	/// <summary>
	/// Each source row whose condition-column key is found in the fill-back sheet has the
	/// columns of its fill-back rules copied into that row; the filled workbook is the result, in the
	/// format of the result file's extension.
	/// </summary>
	private bool Merge(Func<CalraZo.Base.Model.ReportProgress, bool> progress)
	{
		var input = ExcelReaderHelper.OpenExcel(Param.InputFile);
		var column = CalraZo.Core.Providers.MatchHelper.LetterToNumber(Param.ConditionColIndex);
		// A negative sheet index means every sheet. Blank keys are dropped, and for a duplicate
		// key the first row in sheet order is kept; for example, two rows keyed "A01" both map to
		// the earlier one.
		var targets = (Param.InputSheetIndex < 0 ? Enumerable.Range(0, input.NumberOfSheets) : [Param.InputSheetIndex]).Select(input.GetSheetAt)
			.SelectMany(s => s.GetRowIter()).Where(r => r.GetCell(column) != null)
			.GroupBy(r => r.GetCell(column).ToString().Trim()).Where(g => g.Key.Length > 0).ToDictionary(g => g.Key, g => g.First());
		for (int i = 0; i < SrcFiles.Length; i++)
		{
			if (!progress(new CalraZo.Base.Model.ReportProgress(SrcFiles.Length, i + 1, SrcFiles[i]))) return false;
			foreach (var sheet in ChosenSheets(ExcelReaderHelper.OpenExcel(SrcFiles[i])))
			{
				for (int r = DataStart; r <= sheet.LastRowNum; r++)
				{
					var key = sheet.GetRow(r)?.GetCell(column)?.ToString().Trim();
					if (key == null || !targets.TryGetValue(key, out var target)) continue;
					foreach (var rule in Param.InputRules ?? []) rule.Provider?.InputValue(target, sheet.GetRow(r));
				}
			}
		}
		var output = NewOutputWorkbook();
		// When both workbooks are the same type, the filled input is written directly; otherwise
		// its sheets are copied into the new workbook.
		if (output.GetType() == input.GetType()) output = input;
		else foreach (var sheet in input.GetSheetIter()) CopySheet(sheet, output.CreateSheet(sheet.SheetName));
		WriteTargetFile(output, TargetFile);
		return true;
	}

	private NPOI.SS.UserModel.ISheet GetSheet(NPOI.SS.UserModel.IWorkbook workbook, string sheetName)
	{
		return string.IsNullOrEmpty(sheetName) ? null : workbook.GetSheet(sheetName);
	}
}
