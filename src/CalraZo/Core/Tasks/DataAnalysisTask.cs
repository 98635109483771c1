/*
 * Shared Excel output base for analysis tasks. WriteFile picks an .xls or .xlsx workbook holding
 * one sheet, CreateSheet names that sheet and hands it to FillSheet, and WriteTargetFile then
 * resolves the final path through PrepareTargetFile and GetSafeTargetFile and writes the workbook.
 * FillSheet appends an optional header row and one row per dictionary, typing each cell by its
 * value and its field's ValueType, and sizes columns from text width. Field lists come from output
 * rules, and FieldValues turns a value sequence into a row keyed by field names. Style helpers
 * build fonts and styles inside the workbook being written; background colors come from document
 * parameters by reflection, and border colors map to the nearest .xls palette entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using CalraZo.Base;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using CalraZo.Base.Model;
using NPOI.SS.Util;
using CalraZo.Utils;
using CalraZo.Utils.Utils;
using CalraZo.Core.ReportExtractorModel;
using System.Drawing;
using NPOI.XWPF.UserModel;
using NPOI.HPSF;
using NPOI.OpenXmlFormats.Dml;
using System.Buffers;
using CalraZo.Styles;
using System.Globalization;
using CalraZo.Core.Providers;
using CalraZo.Core.Rules;
using CalraZo.Core.Rules.ContentMatchRules;
using CalraZo.Core.Rules.MergeReadRules;
using CalraZo.Core.Rules.Other;

namespace CalraZo.Core.Tasks;

/// <summary>
/// Excel 数据分析任务的基类
/// </summary>
public abstract partial class DataAnalysisTask : IDataAnalysisTask
{
	/// <inheritdoc/>
	public virtual string[] SrcFiles { get; set; }

	/// <inheritdoc/>
	public IRuleDocument Document { get; private set; }

	/// <inheritdoc cref="DataAnalysisTask"/>
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected DataAnalysisTask(IRuleDocument ruleDocument, string[] srcFiles)
	{
		// Both values are stored as passed; Document can be set only inside this class, while
		// SrcFiles stays settable from outside.
		SrcFiles = srcFiles;
		Document = ruleDocument;
	}

	/// <inheritdoc/>
	public abstract bool Start(Func<ReportProgress, bool> callback);

	#region WriteFile
	/// <summary>
	/// 将数据写入文件（为兼容以前的代码）
	/// </summary>
	/// <param name="wk"></param>
	/// <param name="targetFile"></param>
	/// <param name="generatedFile"></param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected virtual void WriteTargetFile(IWorkbook wk, string targetFile, bool generatedFile = true)
	{
		// File.Create truncates any existing file at the resolved path, and PrepareTargetFile has
		// already created the folder.
		using var stream = File.Create(PrepareTargetFile(targetFile, generatedFile));
		wk.Write(stream, false);
	}

	/// <inheritdoc cref="WriteTargetFile(IWorkbook, string, bool)"/>
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected virtual void WriteTargetFile(XWPFDocument document, string targetFile, bool generatedFile = true)
	{
		// Same path handling as the workbook overload, so both output formats follow one naming
		// rule.
		using var stream = File.Create(PrepareTargetFile(targetFile, generatedFile));
		document.Write(stream);
	}

	/// <summary>
	/// 目标文件的实际路径：不覆盖输出文件时避开已有文件，并创建所在的文件夹。
	/// </summary>
	private string PrepareTargetFile(string targetFile, bool generatedFile)
	{
		// Collision avoidance applies only when the caller marks the file as generated and the
		// parameters explicitly set CoverOutputFile to false; a missing Document or Param compares
		// as null rather than false, so the path is then used unchanged.
		var path = GetSafeTargetFile(targetFile, generatedFile && Document?.Param?.CoverOutputFile == false);
		// GetFullPath comes first because a bare name such as a.xlsx has an empty directory name,
		// which CreateDirectory rejects; resolved against the working directory it becomes a real
		// folder.
		var dir = Path.GetDirectoryName(Path.GetFullPath(path));
		Directory.CreateDirectory(dir);
		return path;
	}

	/// <summary>
	/// 获得安全的目标文件路径。
	/// </summary>
	/// <param name="targetFile">目标文件的路径。</param>
	/// <param name="generatedFile">是否生成了新文件，如果是 <see langword="true"/>，则加上当前日期作为文件后缀。</param>
	/// <returns>如果没有生成新文件，所返回的路径可能和 <paramref name="targetFile"/> 一样。</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected string GetSafeTargetFile(string targetFile, bool generatedFile)
	{
		// When the file is not generated, the target is returned untouched even if a file already
		// exists there.
		if(generatedFile)
		{
			var nowStr = DateTime.Now.ToString(SharedConfig.ResultFileDateFormat);
			// The numbered-suffix scheme is used only when a date format is configured and the
			// name already contains the current date in that format; otherwise the choice is left
			// to FileHelper.GetSaveFilePath.
			if(!string.IsNullOrWhiteSpace(SharedConfig.ResultFileDateFormat) && targetFile.Contains(nowStr))
			{
				var tFile = targetFile;
				for(int i = 1; Path.Exists(tFile); i++)
				{
					// Every candidate is built from the original targetFile, so suffixes replace
					// rather than stack: if name.xlsx and name[1].xlsx both exist, the result is
					// name[2].xlsx.
					tFile = $"{Path.ChangeExtension(targetFile, null)}[{i}]{Path.GetExtension(targetFile)}";
				}
				return tFile;
			}
			else
			{
				return FileHelper.GetSaveFilePath(targetFile);
			}
		}
		return targetFile;
	}

	/// <summary>
	/// 按照给定的表头和数据列表创建一个Excel表，该方法将获取默认格式的工作簿和工作表。
	/// </summary>
	/// <param name="dataList">数据列表。</param>
	/// <param name="fieldList">列头的类型列表。
	/// 若指定的列名在填充数据中不存在，会自动使用数据首行的keys作为展示的列名。</param>
	/// <param name="attendFieldHeader">是否输出标题行。</param>
	/// <param name="generatedFile">是否生成了新文件，如果是 <see langword="true"/>，则加上当前日期作为文件后缀。</param>
	/// <returns>若过程中发生错误或中断执行，返回<see langword="false"/>。</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected virtual bool WriteFile(List<Dictionary<string, object>> dataList, List<TableFieldInfo> fieldList, bool attendFieldHeader, string targetFile, Func<ReportProgress, bool> callback, bool generatedFile = true, bool autoFitWidth = true)
	{
		#region ExcelHelper.GetWorkbook
		// The extension is matched exactly against .xls and .xlsx; anything else throws before any
		// file is touched.
		string extension = FileHelper.GetFileNameExtension(targetFile);
		IWorkbook wk;
		// 获得工作簿
		if(extension.Equals(".xls"))
		{
			wk = GetDefaultWorkbookXLS();
		}
		else if(extension.Equals(".xlsx"))
		{
			wk = GetDefaultWorkbookXLSX();
		}
		else
		{
			throw new Exception("不支持当前文件模式：" + extension);
		}
		#endregion

		// 获得工作表
		var sheet = CreateSheet(wk, SharedConfig.ResultSheetName, dataList, fieldList, attendFieldHeader, autoFitWidth);
		// The sheet is already filled in memory, so the path is resolved and the file written only
		// at this last step.
		WriteTargetFile(wk, targetFile, generatedFile);

		// Reaching this line means success; failures surface as exceptions rather than as a false
		// result.
		return true;
	}

	/// <summary>
	/// 创建默认的 Excel 表单。
	/// </summary>
	/// <param name="wk">表单所属的工作簿实例。</param>
	/// <param name="sheetName">表单的名称。</param>
	/// <param name="dataList">写入表单的数据列表。每个元素是一行数据，使用字段名字作为键。</param>
	/// <param name="fieldList">描述数据列表的列信息。</param>
	/// <param name="attendFieldHeader">是否包含标题行。</param>
	/// <param name="autoFitWidth">是否适应内容宽度。</param>
	/// <returns>默认的 Excel 表单。</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected virtual ISheet CreateSheet(IWorkbook wk, string sheetName, List<Dictionary<string, object>> dataList, List<TableFieldInfo> fieldList, bool attendFieldHeader, bool autoFitWidth)
	{
		// Only sheet 0 is renamed, and only for a non-blank name; each default workbook holds
		// exactly that one sheet.
		if(!string.IsNullOrWhiteSpace(sheetName)) wk.SetSheetName(0, sheetName);
		var sheet = wk.GetSheetAt(0);

		FillSheet(sheet, dataList, fieldList, attendFieldHeader, autoFitWidth);

		return sheet;
	}

	/// <summary>
	/// 由输出规则列表生成输出表格的列描述。
	/// </summary>
	protected List<TableFieldInfo> CreateFieldListByRuleList<T>(List<T> rules, bool attendFieldHeader) where T : OutputColumnBaseRule
	{
		// Produces one field per rule in the same order, which CreateFieldListWithTitles relies on
		// to pair fields[n] with rules[n]; a null rule list gives an empty field list.
		return rules?.Select(r => new TableFieldInfo
		{
			Name = r.FieldName,
			DescriptionColumn = r.FieldName,
			ValueType = r.ValueType,
			HorizontalAlignment = r.HAlignment
		}).ToList() ?? [];
	}

	/// <summary>
	/// 由输出规则列表生成列描述；未设置表格列名的列取源表标题行 headerRow（匹配结果列取匹配表标题行 matchHeaderRow）中其列的标题（无标题时为"列n"）。
	/// </summary>
	protected List<TableFieldInfo> CreateFieldListWithTitles<T>(List<T> rules, IRow headerRow, IRow matchHeaderRow = null) where T : OutputColumnBaseRule
	{
		var fields = CreateFieldListByRuleList(rules, true);
		for (int n = 0; n < fields.Count; n++)
		{
			// A name set on the rule is kept; only blank names fall back to a header title.
			if (!string.IsNullOrEmpty(fields[n].Name)) continue;
			var column = rules[n] switch
			{
				SplitOutputColumnRule s => s.ColIndex,
				OuputOrgColumnRule o => o.ColIndex,
				MatchOuputColumnRule m => m.ColIndex,
				ColumnLocationReadRule l => l.ColIndex,
				RowColumnReadRule c => c.ColIndex,
				_ => null
			};
			// Match result columns read their title from matchHeaderRow and all others from
			// headerRow; an empty or missing title becomes 列 plus the 1-based position, so an
			// untitled third field is named 列3.
			fields[n].Name = (rules[n] is MatchOuputColumnRule ? matchHeaderRow : headerRow).GetCellOrDefaultValue(MatchHelper.LetterToNumber(column))?.ToString() is { Length: > 0 } title ? title : "列" + (n + 1);
		}
		return fields;
	}

	/// <summary>
	/// 一行输出数据：各列的值以其列描述的名称为键，同名的列取第一列的值。
	/// </summary>
	protected static Dictionary<string, object> FieldValues(List<TableFieldInfo> fields, IEnumerable<object> values) =>
		fields.Zip(values, (field, value) => (field.Name, Value: value)).GroupBy(x => x.Name).ToDictionary(g => g.Key, g => g.First().Value);

	/// <summary>
	/// 向指定的表格写入数据。
	/// </summary>
	/// <remarks>
	/// 表头的创建逻辑：
	/// <list type="bullet">
	///		<item>如果指明了<paramref name="fieldList"/>不为空，则创建表头，如果数据列表<paramref name="dataList"/>为空，则直接返回。</item>
	///		<item>如果指明了<paramref name="attendFieldHeader"/>为真，则创建表头是必然的。</item>
	///		<item>如果没有指明<paramref name="fieldList"/>，且数据列表<paramref name="dataList"/>不为空，则以数据列表的首行key作为表头。</item>
	///		<item>输出的每行数据，也以表头的哪些数据为准，其他表头之外的数据会被忽略掉。</item>
	///	</list>
	/// </remarks>
	/// <param name="sheet">将要写入数据的表。</param>
	/// <param name="dataList">数据列表。每个元素是一行数据，使用字段名字作为键。</param>
	/// <param name="fieldList">描述数据列表的列信息。</param>
	/// <param name="attendFieldHeader">是否包含标题列。</param>
	/// <param name="autoFitWidth">是否适应内容宽度。</param>
	/// <param name="table">所写的输出表，其标题与内容背景颜色优先于文档参数中的颜色。</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected virtual void FillSheet(ISheet sheet, List<Dictionary<string, object>> dataList, List<TableFieldInfo> fieldList, bool attendFieldHeader, bool autoFitWidth, OutputTable table = null)
	{
		var book = sheet.Workbook;
		// Without a field list, the header comes from the first row's keys and is forced on, so
		// later rows are written only for keys the first row has; with no data either, nothing is
		// written.
		if(fieldList == null || fieldList.Count == 0)
		{
			if(dataList == null || dataList.Count == 0) return;
			fieldList = dataList[0].Keys.Select(k => new TableFieldInfo { Name = k }).ToList();
			attendFieldHeader = true;
		}
		// Rows are appended below existing content. LastRowNum is 0 both for an empty sheet and
		// for one holding only row 0, so GetRow(0) tells them apart: an empty sheet starts at 0
		// and a one-row sheet at 1.
		var rowIndex = sheet.LastRowNum == 0 && sheet.GetRow(0) == null ? 0 : sheet.LastRowNum + 1;
		// Initial widths come from the header text, or 4 characters when no header is written;
		// data cells can only widen them.
		var widths = fieldList.Select(f => attendFieldHeader ? TextWidth(f.Name) : 4).ToArray();
		if(attendFieldHeader)
		{
			var titleStyle = DefaultTitleCellStyle(book);
			// This runs after DefaultTitleCellStyle has applied the parameter color, so a table
			// color wins over the document one.
			if (table?.TitleBackgroundColor is { } titleColor) titleStyle.SetFillColor(titleColor, book);
			var header = sheet.CreateRow(rowIndex++);
			for(int i = 0; i < fieldList.Count; i++)
			{
				var cell = header.CreateCell(i);
				cell.SetCellValue(fieldList[i].Name);
				cell.CellStyle = titleStyle;
			}
		}
		// A null data list still leaves the header row in place.
		if(dataList == null) return;
		var contentStyle = DefaultContentCellStyle(book);
		if (table?.ContentBackgroundColor is { } contentColor) contentStyle.SetFillColor(contentColor, book);
		// Each column gets one style: General alignment reuses the shared content style and other
		// alignments get a clone, so the workbook gains at most one extra style per column rather
		// than one per cell.
		var columnStyles = fieldList.Select(f => f.HorizontalAlignment == HAlignment.General ? contentStyle : CloneStyle(book, contentStyle, s => s.Alignment = ConvrtAligment(f.HorizontalAlignment))).ToArray();
		// Date styles are cloned lazily from the column style, once per column, the first time a
		// DateTime appears in that column.
		var dateStyles = new ICellStyle[fieldList.Count];
		foreach(var item in dataList)
		{
			var row = sheet.CreateRow(rowIndex++);
			for(int i = 0; i < fieldList.Count; i++)
			{
				var cell = row.CreateCell(i);
				cell.CellStyle = columnStyles[i];
				// A missing key or a null value leaves a styled empty cell and does not affect the
				// column width.
				if(!item.TryGetValue(fieldList[i].Name, out var value) || value == null) continue;
				switch(value)
				{
					// Formula text is checked before the numeric cases, and a leading = is
					// removed, so =SUM(A1:A3) is stored as SUM(A1:A3).
					case string text when fieldList[i].ValueType == FieldValueType.FORMULA:
						cell.SetCellFormula(text.TrimStart('='));
						break;
					case bool b:
						cell.SetCellValue(b);
						break;
					case DateTime date:
						cell.SetCellValue(date);
						cell.CellStyle = dateStyles[i] ??= CloneStyle(book, columnStyles[i], s => s.DataFormat = book.CreateDataFormat().GetFormat("yyyy-mm-dd"));
						break;
					// Text in a NUMERIC field becomes a number when it parses with the invariant
					// culture, so 1,234.5 gives 1234.5; text that fails to parse falls through to
					// the default string case.
					case string text when fieldList[i].ValueType == FieldValueType.NUMERIC && double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out var number):
						cell.SetCellValue(number);
						break;
					// Every boxed numeric primitive is stored as a double, so long or decimal
					// values beyond double precision are rounded.
					case sbyte or byte or short or ushort or int or uint or long or ulong or float or double or decimal:
						cell.SetCellValue(Convert.ToDouble(value));
						break;
					default:
						cell.SetCellValue(value.ToString());
						break;
				}
				// Width is measured from the raw value's ToString, so a date counts its DateTime
				// text rather than the yyyy-mm-dd display.
				widths[i] = Math.Max(widths[i], TextWidth(value.ToString()));
			}
		}
		if(autoFitWidth)
		{
			// Width is capped at 60 characters and converted to units of 1/256 character: 合计
			// measures 2×2+2 = 6, which gives 1536.
			for(int i = 0; i < widths.Length; i++) sheet.SetColumnWidth(i, Math.Min(widths[i], 60) * 256);
		}
	}

	/// <summary>
	/// 文本的显示宽度（字符数，全角字符计2）。
	/// </summary>
	private static int TextWidth(string text) => (text ?? string.Empty).Sum(c => c > 255 ? 2 : 1) + 2;

	/// <summary>
	/// style 在 book 中的副本，再按 change 修改。
	/// </summary>
	private static ICellStyle CloneStyle(IWorkbook book, ICellStyle style, Action<ICellStyle> change)
	{
		// The copy is created in book, and change runs after cloning, so its setting overrides the
		// copied one.
		var result = book.CreateCellStyle();
		result.CloneStyleFrom(style);
		change(result);
		return result;
	}

	/// <summary>
	/// 含有一个空工作表的 .xls 工作簿。
	/// </summary>
	protected virtual IWorkbook GetDefaultWorkbookXLS()
	{
		var book = new HSSFWorkbook();
		// This single sheet is what CreateSheet later fetches with GetSheetAt(0).
		book.CreateSheet();
		return book;
	}

	/// <summary>
	/// 含有一个空工作表的 .xlsx 工作簿。
	/// </summary>
	protected virtual IWorkbook GetDefaultWorkbookXLSX()
	{
		var book = new XSSFWorkbook();
		book.CreateSheet();
		return book;
	}

	/// <summary>
	/// 与颜色最接近的调色板颜色。
	/// </summary>
	protected static NPOI.HSSF.Util.HSSFColor HSSFColorFromDrawingColor(Color color)
	{
		// FindSimilarColor returns the nearest palette entry by RGB. The palette comes from a
		// separate new workbook, so results are default .xls colors whatever workbook is being
		// written.
		return DefaultPalette.FindSimilarColor(color.R, color.G, color.B);
	}

	/// <summary>
	/// .xls 的默认调色板。
	/// </summary>
	private static readonly HSSFPalette DefaultPalette = new HSSFWorkbook().GetCustomPalette();

	/// <summary>
	/// Per-instance list of styles created by GetStyle and GetStyleWithBorderColor; both search it
	/// before creating a style, so styles are reused across calls on this task.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1859:尽可能使用具体类型以提高性能", Justification = "<挂起>")]
	private List<ICellStyle> styleCache { get; } = [];
	private ICellStyle GetStyle(IWorkbook book, FieldStyle fieldStyle)
	{
		// Styles are shared by fields with the same alignment and the same font name, size and bold.
		var style = styleCache.Find(st => st.Alignment == ConvrtAligment(fieldStyle.HorizontalAlignment)
			&& st.GetFont(book) is { } f && f.FontName == fieldStyle.FontName && f.FontHeight == (short)(fieldStyle.FontSize * 20) && f.IsBold == fieldStyle.IsBold);
		// On a miss, the style is built from the field's font settings. Font height is in
		// twentieths of a point, so size 10.5 gives 210, the same conversion the search uses.
		if(style == null)
		{
			var font = book.CreateFont();
			font.FontName = fieldStyle.FontName;
			font.FontHeight = (short)(fieldStyle.FontSize * 20);
			font.IsBold = fieldStyle.IsBold;
			style = book.CreateCellStyle();
			style.IsHidden = false;
			style.IsLocked = false;
			style.Alignment = ConvrtAligment(fieldStyle.HorizontalAlignment);
			style.VerticalAlignment = VerticalAlignment.Center;
			style.SetFont(font);
			style.WrapText = true;
			styleCache.Add(style);
		}
		return style;
	}

	/// <summary>
	/// The conversion is by numeric value, so each HAlignment member must carry the same number as
	/// its NPOI HorizontalAlignment counterpart.
	/// </summary>
	private static HorizontalAlignment ConvrtAligment(HAlignment hAlignment) => (HorizontalAlignment)(short)hAlignment;
	private ICellStyle GetStyleWithBorderColor(IWorkbook book, FieldStyle fieldStyle)
	{
		// Reuses the first cached style with the same alignment, whatever its font; only when none
		// matches is a style built from fieldStyle's font and added to the shared cache.
		var style = styleCache.Find(st => st.Alignment == ConvrtAligment(fieldStyle.HorizontalAlignment));
		if(style == null)
		{
			var font = book.CreateFont();
			font.FontName = fieldStyle.FontName;
			font.FontHeight = (short)(fieldStyle.FontSize * 20);
			font.IsBold = fieldStyle.IsBold;
			style = book.CreateCellStyle();
			style.IsHidden = false;
			style.IsLocked = false;
			style.Alignment = ConvrtAligment(fieldStyle.HorizontalAlignment);
			style.VerticalAlignment = VerticalAlignment.Center;
			style.SetFont(font);
			style.WrapText = true;
			styleCache.Add(style);
		}
		return style;
	}

	/// <summary>
	/// 将标题默认的格式应用到样式对象中。
	/// </summary>
	/// <returns></returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected ICellStyle DefaultTitleCellStyle(IWorkbook book)
	{
		// Builds a fresh title style on each call: bold 12 pt 宋体, centered and wrapped, then thin
		// borders in SharedConfig.TitleBorderColor, then the parameter background color if one is
		// set.
		var style = TitleStyleFromCache(book, null);
		SetCellBorder(book, style, SharedConfig.TitleBorderColor);
		if (ParamColor("TitleBackgroundColor") is { } color) style.SetFillColor(color, book);
		return style;
	}

	/// <summary>
	/// Creates a new font and a new style in book on every call; nothing is looked up or stored.
	/// FontHeight 20 * 12 is 240 twentieths, that is 12 pt.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private ICellStyle TitleStyleFromCache(IWorkbook book, Color? borderColor)
	{
		var boldFont = book.CreateFont();
		boldFont.IsBold = true;
		boldFont.FontHeight = 20 * 12;
		boldFont.FontName = "宋体";
		var titleStyle = book.CreateCellStyle();
		titleStyle.IsHidden = false;
		titleStyle.IsLocked = false;
		titleStyle.Alignment = HorizontalAlignment.Center;
		titleStyle.VerticalAlignment = VerticalAlignment.Center;
		titleStyle.SetFont(boldFont);
		titleStyle.WrapText = true;

		return titleStyle;
	}

	/// <summary>
	/// 将内容默认的格式应用到样式对象中。
	/// </summary>
	/// <returns></returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected ICellStyle DefaultContentCellStyle(IWorkbook book)
	{
		// Follows the same sequence as the title style, using the content font,
		// SharedConfig.ContentBorderColor and the ContentBackgroundColor parameter.
		var style = ContentStyleFromCache(book, null);
		SetCellBorder(book, style, SharedConfig.ContentBorderColor);
		if (ParamColor("ContentBackgroundColor") is { } color) style.SetFillColor(color, book);
		return style;
	}

	/// <summary>
	/// 文档参数中设置的颜色（如标题或内容背景颜色），参数没有该设置时为 null。
	/// </summary>
	private Color? ParamColor(string name) => Document?.Param?.GetType().GetProperty(name)?.GetValue(Document.Param) as Color?;

	/// <summary>
	/// Builds a new non-bold 10 pt 宋体 style, centered and wrapped, on every call.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private ICellStyle ContentStyleFromCache(IWorkbook book, Color? borderColor)
	{
		var boldFont = book.CreateFont();
		boldFont.FontHeight = 20 * 10;
		boldFont.FontName = "宋体";
		var contentStyle = book.CreateCellStyle();
		contentStyle.IsHidden = false;
		contentStyle.IsLocked = false;
		contentStyle.Alignment = HorizontalAlignment.Center;
		contentStyle.VerticalAlignment = VerticalAlignment.Center;
		contentStyle.SetFont(boldFont);
		contentStyle.WrapText = true;

		return contentStyle;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void SetCellBorder(IWorkbook book, ICellStyle style, Color? borderColor)
	{
		style.BorderBottom = BorderStyle.Thin;
		style.BorderLeft = BorderStyle.Thin;
		style.BorderRight = BorderStyle.Thin;
		style.BorderTop = BorderStyle.Thin;
		// Borders are always thin on all four sides; colors are set only when a color is given,
		// otherwise the format's default border color stays.
		if(borderColor.HasValue)
		{
			// Each side receives the index of the nearest default .xls palette color.
			style.BottomBorderColor = HSSFColorFromDrawingColor(borderColor.Value).Indexed;
			style.TopBorderColor = HSSFColorFromDrawingColor(borderColor.Value).Indexed;
			style.LeftBorderColor = HSSFColorFromDrawingColor(borderColor.Value).Indexed;
			style.RightBorderColor = HSSFColorFromDrawingColor(borderColor.Value).Indexed;
		}
	}

	/// <summary>
	/// Returns a new 10 pt 宋体 font created in book on every call.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private IFont FontFromCache(IWorkbook book)
	{
		static IFont newFromCache(IWorkbook book)
		{
			var font = book.CreateFont();
			font.FontHeight = 20 * 10;
			font.FontName = "宋体";
			return font;
		}

		return newFromCache(book);
	}

	/// <summary>
	/// Starts from the 10 pt base font and then overwrites name, height, bold and italic, so the
	/// defaults here always win; the default size 9 gives FontHeight 180.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private IFont FontFromCache(
		IWorkbook book,
		string name = "宋体",
		double size = 9,
		bool isBold = false,
		bool isItalic = false
	)
	{
		var font = FontFromCache(book);
		font.FontName = name;
		font.FontHeight = (short)(size * 20);
		font.IsBold = isBold;
		font.IsItalic = isItalic;

		return font;
	}
	#endregion
}
