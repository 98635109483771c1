/*
 * Merges the chosen sheets of several workbooks into one result. In MultiSheet mode each source
 * sheet becomes its own sheet. In the other modes the rows form a single table keyed by header
 * name, written through WriteFile. Returning false from the progress callback cancels before the
 * next file and returns false.
 */
using CalraZo.Base;
using System;
using CalraZo.Utils.IO;

namespace FileMergeRuleTasks;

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
		return Merge(progress);
	}

	/// <summary>
	/// MultiSheet: every chosen sheet becomes a sheet of the result named after its file.
	/// SameColumnName: the rows of every chosen sheet go into one sheet whose columns are the
	/// union of the header names.
	/// </summary>
	private bool Merge(Func<CalraZo.Base.Model.ReportProgress, bool> progress)
	{
		var book = NewOutputWorkbook();
		var columns = new List<string>();
		var rows = new List<Dictionary<string, object>>();
		for (int i = 0; i < SrcFiles.Length; i++)
		{
			if (!progress(new CalraZo.Base.Model.ReportProgress(SrcFiles.Length, i + 1, SrcFiles[i]))) return false;
			var source = ExcelReaderHelper.OpenExcel(SrcFiles[i]);
			foreach (var sheet in ChosenSheets(source))
			{
				// For example, "sales.xlsx" with all sheets chosen and a sheet "Jan" gives
				// "sales-Jan"; with one sheet index it gives just "sales".
				var name = System.IO.Path.GetFileNameWithoutExtension(SrcFiles[i]) + (Param.SheetIndex < 0 ? "-" + sheet.SheetName : "");
				if (MergeMode == CalraZo.Core.FileMergeMode.MultiSheet)
				{
					name = NPOI.SS.Util.WorkbookUtil.CreateSafeSheetName(name);
					// A clashing name gets a counter after being truncated to 27 characters: if
					// "sales-Jan" is taken it becomes "sales-Jan(1)", and a further clash gives
					// "sales-Jan(1)(2)".
					for (int n = 1; book.GetSheet(name) != null; n++) name = name.Substring(0, Math.Min(name.Length, 27)) + "(" + n + ")";
					CopySheet(sheet, book.CreateSheet(name), Param.KeepFormulas);
					continue;
				}
				var header = sheet.GetRow(Math.Max(DataStart - 1, 0));
				var names = header?.Cells.ToDictionary(c => c.ColumnIndex, c => c.ToString().Trim()) ?? [];
				columns.AddRange(names.Values.Where(n => n.Length > 0 && !columns.Contains(n)).Distinct());
				// Data starts at the later of DataStart and the row after the header, so header
				// rows are never read as data.
				for (int r = Math.Max(DataStart, header == null ? 0 : header.RowNum + 1); r <= sheet.LastRowNum; r++)
				{
					if (sheet.GetRow(r) is not { } row) continue;
					// Cells under a blank or missing header are dropped, and when a sheet repeats
					// a header name the first cell wins.
					rows.Add(row.Cells.Where(c => names.TryGetValue(c.ColumnIndex, out var n) && n.Length > 0)
						.GroupBy(c => names[c.ColumnIndex]).ToDictionary(g => g.Key, g => CalraZo.Core.Providers.FieldReadHelper.CellValue(g.First())));
				}
			}
		}
		if (MergeMode != CalraZo.Core.FileMergeMode.MultiSheet)
			return WriteFile(rows, columns.Select(n => new CalraZo.Base.TableFieldInfo { Name = n }).ToList(), true, TargetFile, progress);
		if (book.NumberOfSheets == 0) book.CreateSheet();
		WriteTargetFile(book, TargetFile);
		return true;
	}
}
