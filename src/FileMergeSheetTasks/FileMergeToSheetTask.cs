/*
 * Stacks the chosen sheets of several workbooks into sheets of one result workbook, opening all
 * sources before anything is written. SameSheetName groups the sheets by name into one output
 * sheet each. Other modes fill one sheet per configured output table, or a single sheet when there
 * are no tables. MergeInto builds each output sheet, either as a plain row copy or as columns
 * extracted by rules.
 */
using CalraZo.Base;
using System;
using System.Collections.Generic;
using CalraZo.Utils.IO;

namespace FileMergeSheetTasks;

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
		return MergeMode == CalraZo.Core.FileMergeMode.SameSheetName ? MergeBySheetName(progress) : MergeToSheet(progress);
	}

	/// <summary>
	/// The chosen sheets of every file, read in order (null when the user cancelled).
	/// </summary>
	private List<NPOI.SS.UserModel.ISheet> ReadSheets(Func<CalraZo.Base.Model.ReportProgress, bool> progress)
	{
		var sheets = new List<NPOI.SS.UserModel.ISheet>();
		for (int i = 0; i < SrcFiles.Length; i++)
		{
			if (!progress(new CalraZo.Base.Model.ReportProgress(SrcFiles.Length, i + 1, SrcFiles[i]))) return null;
			sheets.AddRange(ChosenSheets(ExcelReaderHelper.OpenExcel(SrcFiles[i])));
		}
		return sheets;
	}

	/// <summary>
	/// Without a table the header of the first sheet and then the data rows of all sheets are
	/// copied; with one, each data row up to the row end text gives one row of its columns.
	/// </summary>
	private void MergeInto(NPOI.SS.UserModel.IWorkbook book, string sheetName, List<NPOI.SS.UserModel.ISheet> sources, CalraZo.Core.Rules.Other.MergeOutputTable table)
	{
		var target = book.CreateSheet(NPOI.SS.Util.WorkbookUtil.CreateSafeSheetName(sheetName));
		if (table == null)
		{
			int pos = 0;
			// Header rows come from the first source only; pos advances even when a header row is
			// missing, so header positions are kept.
			for (int h = 0; h < DataStart && sources.Count > 0; h++, pos++)
			{
				if (sources[0].GetRow(h) is { } head) CopyRow(head, target.CreateRow(pos), Param.KeepFormulas);
			}
			foreach (var source in sources)
			{
				for (int r = DataStart; r <= source.LastRowNum; r++)
				{
					// Missing rows are skipped, so the data of successive sources is packed
					// without gaps.
					if (source.GetRow(r) is { } row) CopyRow(row, target.CreateRow(pos++), Param.KeepFormulas);
				}
			}
			// Column widths follow the first source, for as many columns as its header row has.
			for (int c = 0; sources.Count > 0 && c < (sources[0].GetRow(Math.Max(DataStart - 1, 0))?.LastCellNum ?? 0); c++) target.SetColumnWidth(c, sources[0].GetColumnWidth(c));
			return;
		}
		var fields = GetOutputFields(table, sources.FirstOrDefault()?.GetRow(Math.Max(DataStart - 1, 0)));
		// Each source is read up to, but not including, its first row with a cell containing
		// RowEndStr, such as "Total"; an empty RowEndStr reads to the last row.
		var rows = sources.SelectMany(source => source.GetRowIter(DataStart)
				.TakeWhile(row => string.IsNullOrEmpty(table.RowEndStr) || !row.Cells.Any(c => c.ToString().Contains(table.RowEndStr))))
			.Select(row => FieldValues(fields, table.ValueReadDataRules.Select(rule => (object)rule.Provider?.ExtractValue(row, row.RowNum))))
			.ToList();
		FillSheet(target, rows, fields, true, true, table);
	}

	private bool MergeToSheet(Func<CalraZo.Base.Model.ReportProgress, bool> progress)
	{
		var sheets = ReadSheets(progress);
		if (sheets == null) return false;
		var book = NewOutputWorkbook();
		if (Param.Tables?.Count > 0)
		{
			// Unnamed tables are named from the current sheet count, so the first one in an empty
			// workbook becomes "Sheet1".
			foreach (var table in Param.Tables) MergeInto(book, string.IsNullOrEmpty(table.SheetName) ? "Sheet" + (book.NumberOfSheets + 1) : table.SheetName, sheets, table);
		}
		else MergeInto(book, sheets.FirstOrDefault()?.SheetName ?? "Sheet1", sheets, null);
		WriteTargetFile(book, TargetFile);
		return true;
	}

	private List<CalraZo.Base.TableFieldInfo> GetOutputFields(CalraZo.Core.Rules.Other.MergeOutputTable outputTable, NPOI.SS.UserModel.IRow headerRow)
	{
		return CreateFieldListWithTitles(outputTable.ValueReadDataRules, headerRow);
	}

	private bool MergeBySheetName(Func<CalraZo.Base.Model.ReportProgress, bool> progress)
	{
		var sheets = ReadSheets(progress);
		if (sheets == null) return false;
		var book = NewOutputWorkbook();
		foreach (var group in sheets.GroupBy(s => s.SheetName))
		{
			// A group whose name matches no table's SheetName is copied as plain rows.
			MergeInto(book, group.Key, group.ToList(), Param.Tables?.FirstOrDefault(t => t.SheetName == group.Key));
		}
		if (book.NumberOfSheets == 0) book.CreateSheet();
		WriteTargetFile(book, TargetFile);
		return true;
	}
}
