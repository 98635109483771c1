/*
 * Matches rows of a source Excel sheet to rows of a target sheet by comparing the text of one
 * column in each, and builds per-row dictionaries of output values. The settings are observable
 * properties generated from the private fields and saved to JSON. MatchValues finds the matching
 * target row and picks each output column's value from either the source row or the matched row.
 * MatchData keys those values by field name. Both ReadValues overloads walk a sheet's rows and
 * call MatchData; the second first locates a header row through HeaderMatchRules and reads the
 * named header columns.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Core.Rules.Other;
using CalraZo.Utils.File;
using System.Collections.Generic;
using System.ComponentModel;
using Path = CalraZo.Utils.File.Path;
using NPOI.SS.UserModel;
using CalraZo.Core.Providers;

namespace CalraZo.Core.Rules.ContentMatchRules;

/// <summary>
/// 表匹配输出规则
/// </summary>
[DisplayName("表匹配输出规则")]
[JsonObject]
[RuleProvider(typeof(TableMatchOutputProviders.TableMatchOutput))]
[TypeConverter(typeof(ExpandableConverters.ParamExpandableConverter))]
public partial class TableMatchOutputRule : OutputTable {
   #region [原始列与源表头始行]

   /// <summary>
   /// OrgStartRow is a 1-based row number, so reading begins at index OrgStartRow-1. The default 1
   /// starts at the first row, and 0 or negative values are clamped to the first row as well.
   /// </summary>
   [ObservableProperty]
   [property: Browsable(true), Category("查询参数"), PropertyOrder(1)]
   [property: DefaultValue(1), DisplayName("源表头结束行")]
   [property: JsonProperty("OrgStartRow")]
   [property: Description("用于设置读取源数据工作表取值起始行。")]
   private int _orgStartRow = 1;

   [ObservableProperty]
   [property: Browsable(true),
    Category("查询参数"),
    DisplayName("查询原始工作表"),
    DefaultValue(0),
    JsonProperty(nameof(OrgSheetIndex))]
   [property: Description("设置Excel工作表位置，用于操作时精确定位表格，注意：位置从0开始计数。")]
   private int _OrgSheetIndex = 0;


   /// <summary>
   /// The column letter is turned into a column number by MatchHelper.LetterToNumber in
   /// MatchValues.
   /// </summary>
   [ObservableProperty]
   [property: PropertyOrder(2),
    Browsable(true),
    Category("查询参数"),
    DisplayName("查询原始列"),
    JsonProperty(nameof(OrgColIndex)),
    DefaultValue("A")]
   [property: Description("设置工作表列号可用于精确查询工作表中指定列。")]
   private string _orgColIndex = Path.CELL_NAME_A;
   #endregion

   #region [匹配目标列与目标表头始行]

   /// <summary>
   /// TargetStartRow is also 1-based: the default 2 makes the target search start at index 1,
   /// skipping one header row.
   /// </summary>
   [ObservableProperty]
   [property: Browsable(true),
    Category("匹配参数"),
    DisplayName("目标表头结束行")]
   [property: DefaultValue(2), PropertyOrder(4)]
   [property: JsonProperty("TargetStartRow")]
   [property: Description("用于设置读取目标数据工作表取值起始行。")]
   private int _targetStartRow = 2;

   [ObservableProperty]
   [property: Browsable(true),
    PropertyOrder(3),
    Category("匹配参数"),
    DisplayName("目标工作表"),
    DefaultValue(0),
    JsonProperty(nameof(TargetSheetIndex))]
   [property: Description("设置目标Excel工作表位置，用于操作时精确定位表格，注意：位置从0开始计数。")]
   private int _TargetSheetIndex = 0;

   [ObservableProperty]
   [property: Browsable(true),
    PropertyOrder(5),
    DisplayName("匹配目标列"),
    Category("匹配参数"),
    JsonProperty(nameof(TargetColIndex)),
    DefaultValue("A")]
   [property: Description("设置工作表列号可用于精确匹配工作表中指定列。")]
   private string _targetColIndex = Path.CELL_NAME_A;

   #endregion

   /// <summary>
   /// Starts as an empty list until set or read from JSON. The editor is named by an
   /// assembly-qualified string, so this assembly needs no reference to it.
   /// </summary>
   [Browsable(true), Editor("CalraZo.Editor.MatchOutputColumnCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
   [DisplayName("输出列"), Category("输出参数"), PropertyOrder(2)]
   [Description("为当前匹配结果添加用于输出表格的规则。")]
   [JsonConverter(typeof(CollectionJsonConvert<List<OutputColumnBaseRule>>))]
   public List<OutputColumnBaseRule> OutputColumns { get; set; } = [];

   /// <summary>
   /// 在匹配表 sheet 中查找与源行 row 的 <see cref="OrgColIndex"/> 列相同的行（<see cref="TargetColIndex"/> 列，
   /// 表头之后），返回各输出列的值：源表数据列取自源行，匹配结果列取自匹配行（未匹配时为空）。
   /// </summary>
   [Browsable(false), JsonIgnore]
   public List<ContentMatchRule> HeaderMatchRules { get; set; } = [];

   [Browsable(false), JsonIgnore]
   public List<MergeReadRules.MergeReadRule> TableReadRules { get; set; } = [];

   /// <summary>
   /// Rebuilt on every access. ToDictionary throws ArgumentException if two read rules share the
   /// same header text.
   /// </summary>
   [Browsable(false), JsonIgnore]
   public Dictionary<string, string> CompareFields => TableReadRules.Where(r => !string.IsNullOrWhiteSpace(r.InputExTableHeader))
      .ToDictionary(r => r.InputExTableHeader, r => r.WriteTargetColumn);

   /// <summary>
   /// 源表从 OrgStartRow 起的每一行与目标表的匹配结果。
   /// </summary>
   public List<Dictionary<string, dynamic>> ReadValues(ISheet sheet, ISheet matchSheet)
   {
      var rows = new List<Dictionary<string, dynamic>>();
      // For example, OrgStartRow 3 starts at index 2. LastRowNum is inclusive, so the last row is
      // read.
      for (int i = Math.Max(OrgStartRow - 1, 0); i <= sheet.LastRowNum; i++)
      {
         // Rows that GetRow returns as null are skipped, so the list can be shorter than the row
         // range.
         if (sheet.GetRow(i) is { } row) rows.Add(MatchData(row, i, matchSheet).ToDictionary(k => k.Key, v => (dynamic)v.Value));
      }
      return rows;
   }

   /// <summary>
   /// 读取表头行（第一行匹配 HeaderMatchRules 的行，跳过 skipRow 行）以下直到空行的数据：每个表头的值以 MarkName 为键，
   /// compareFields 的每个表头的值以其目标列为键，工作表名以 "SheetName" 为键。
   /// </summary>
   public List<Dictionary<string, dynamic>> ReadValues(ISheet sheet, string sheetName, int? skipRow,
      ISheet? matchSheet = null, Dictionary<string, string>? compareFields = null)
   {
      var rows = new List<Dictionary<string, dynamic>>();
      int headerIndex = -1;
      // Stops at the first row matched by any header rule; later rows that would also match are
      // ignored.
      for (int i = 0; i <= sheet.LastRowNum && headerIndex < 0; i++)
      {
         if (sheet.GetRow(i) is { } row && HeaderMatchRules.Any(r => r.GenerateMatchRule(row))) headerIndex = i;
      }
      // Without a header row no data is returned, even when matchSheet is given.
      if (headerIndex < 0) return rows;
      var header = sheet.GetRow(headerIndex);
      // Compares trimmed cell text exactly. The first cell with that text wins, and -1 means the
      // header lacks it.
      int Column(string text) => header.Cells.FirstOrDefault(c => c.ToString()?.Trim() == text)?.ColumnIndex ?? -1;
      // Each MarkName maps to the column of its QueryDictionaryFiled text. Each compareFields
      // entry is keyed by its value (the target column) at the column of its key (the header).
      // When keys repeat, later entries overwrite earlier ones in the loop below.
      var columns = HeaderMatchRules.SelectMany(r => r.TableHeaders).Where(h => !string.IsNullOrWhiteSpace(h.MarkName))
         .Select(h => (Key: h.MarkName, Index: Column(h.QueryDictionaryFiled)))
         .Concat((compareFields ?? []).Select(f => (Key: f.Value, Index: Column(f.Key)))).ToList();
      // For example, a header at index 4 with skipRow 1 gives a first data row at index 6.
      for (int i = headerIndex + 1 + (skipRow ?? 0); i <= sheet.LastRowNum; i++)
      {
         var row = sheet.GetRow(i);
         // The first missing or all-blank row ends the table, so data after a gap is not read.
         if (row == null || row.Cells.All(c => string.IsNullOrWhiteSpace(c.ToString()))) break;
         var data = new Dictionary<string, dynamic> { ["SheetName"] = sheetName };
         // Values are cell text, or null when the header was not found or the cell is missing.
         foreach (var (key, index) in columns) data[key] = index < 0 ? null : row.GetCell(index)?.ToString();
         // Match results are written last, so an output field whose name equals a header key or
         // "SheetName" replaces that value.
         if (matchSheet != null) foreach (var kv in MatchData(row, i, matchSheet)) data[kv.Key] = kv.Value;
         rows.Add(data);
      }
      return rows;
   }

   public Dictionary<string, object?> MatchData(IRow row, int rowNum, ISheet sheet)
   {
      var data = new Dictionary<string, object?>();
      // Zip pairs output columns and values by position. A null FieldName becomes the empty key,
      // and for duplicate names the last value is kept.
      foreach (var (column, value) in OutputColumns.Zip(MatchValues(row, sheet), (c, v) => (c, v))) data[column.FieldName ?? string.Empty] = value;
      return data;
   }

   /// <summary>
   /// 源行 row 在匹配表 sheet 中的匹配结果，按输出列的顺序各一个值。
   /// </summary>
   public List<object?> MatchValues(IRow row, ISheet sheet)
   {
      // One reader serves both sheets; a null row yields null rather than throwing.
      static string? Text(IRow? r, string col) => FieldReadHelper.CellText(r?.GetCell(MatchHelper.LetterToNumber(col)))?.Trim();
      var key = Text(row, OrgColIndex);
      IRow? matched = null;
      // An empty or missing key skips the search entirely, leaving matched null. Otherwise the
      // first target row whose trimmed text equals the key exactly is used.
      for (int i = Math.Max(TargetStartRow - 1, 0); !string.IsNullOrEmpty(key) && matched == null && i <= sheet.LastRowNum; i++)
      {
         if (Text(sheet.GetRow(i), TargetColIndex) == key) matched = sheet.GetRow(i);
      }
      // Each output column takes text from the source row or the matched row. Other rule types,
      // and empty or null text, fall back to DefaultValue, so unmatched rows show the defaults for
      // match columns.
      return OutputColumns.Select(column => (object?)(column switch
      {
         OuputOrgColumnRule org => Text(row, org.ColIndex),
         MatchOuputColumnRule match => Text(matched, match.ColIndex),
         _ => null
      } is { Length: > 0 } value ? value : column.DefaultValue)).ToList();
   }
}
