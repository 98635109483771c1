using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using NPOI.SS.UserModel;
using NPOI.XWPF.UserModel;
using ICell = NPOI.SS.UserModel.ICell;
using CalraZo.Base;
using CalraZo.Core.ParamInterface;
using CalraZo.Core.RuleInterface;
using CalraZo.Core.Rules;
using CalraZo.Core.Rules.ContentReadRules;
using CalraZo.Core.Rules.ContentReplaceRules;
using CalraZo.Core.Rules.ContentValidateRule;
using CalraZo.Core.Rules.DocDataExtractRules;
using CalraZo.Core.Rules.DocDataFillRules;
using CalraZo.Core.Rules.MergeReadRules;
using CalraZo.Core.Rules.QueryRules;
using CalraZo.Core.Providers;
using CalraZo.Utils.IO;
using System.Globalization;
using CalraZo.Core;
namespace CalraZo.Core
{
    /// <summary>
    /// Serialized through DataContract, and no EnumMember gives an explicit Value, so each member
    /// is written under its own name. Renaming a member breaks data already stored under the old
    /// name.
    /// </summary>
    [DataContract]
    public enum ColumnFieldType
    {
        /// <summary>
        /// None is declared first, so it is the value 0 and the default of any unset field of this
        /// type.
        /// </summary>
        [EnumMember]
        None,
        /// <summary>
        /// 文本类型
        /// </summary>
        [EnumMember]
        Text,
        /// <summary>
        /// 数字类型
        /// </summary>
        [EnumMember]
        Number,
        /// <summary>
        /// 日期类型
        /// </summary>
        [EnumMember]
        Date,
        /// <summary>
        /// 布尔类型
        /// </summary>
        [EnumMember]
        Bool
    }

    /// <summary>
    /// Declaration order fixes the underlying numbers, from YYYY at 0 to YYYYMMDDHHMMSS at 3.
    /// Inserting a member in the middle shifts every later value wherever the enum is kept as an
    /// integer.
    /// </summary>
    [DataContract]
    public enum DateTimeMode
    {
        /// <summary>
        /// 年
        /// </summary>
        [EnumMember]
        YYYY,

        /// <summary>
        /// 年月
        /// </summary>
        [EnumMember]
        YYYYMM,

        /// <summary>
        /// 年月日
        /// </summary>
        [EnumMember]
        YYYYMMDD,
        /// <summary>
        /// 年月日时分秒
        /// </summary>
        [EnumMember]
        YYYYMMDDHHMMSS,
    }

    /// <summary>
    /// Only two checks exist. Like the other contract enums, they are serialized by member name.
    /// </summary>
    [DataContract]
    public enum FieldValueValidate
    {
        /// <summary>
        /// 非空
        /// </summary>
        [EnumMember]
        NotNull,
        /// <summary>
        /// 等于
        /// </summary>
        [EnumMember]
        Const,
    }
    /// <summary>
    /// MultiSheet is declared first, so it is the value 0 and the mode used when none is set.
    /// </summary>
    [DataContract]
    public enum FileMergeMode
    {
        /// <summary>
        /// 不同类型表格
        /// </summary>
        [EnumMember]
        MultiSheet,
        /// <summary>
        /// 表格设置到统一的Sheet中
        /// </summary>
        [EnumMember]
        OneSheet,
        /// <summary>
        /// 按照相同文件名设置到不同Sheet中
        /// </summary>
        [EnumMember]
        SameSheetName,
        /// <summary>
        /// 按照相同列名设置到不同Sheet
        /// </summary>
        [EnumMember]
        SameColumnName
    }

    /// <summary>
    /// FullName is declared first and is the default, 0. PathName, FilePath and FileName are
    /// separate members with their own values, whatever their descriptions share.
    /// </summary>
    [DataContract]
    public enum FileNameExtractMode
    {
        /// <summary>
        /// 提取完整路径（路径+文件名(带后缀)）
        /// </summary>
        [EnumMember]
        FullName,

        /// <summary>
        /// 提取文件名(带后缀)
        /// </summary>
        [EnumMember]
        Name,

        /// <summary>
        /// 提取文件名(不带后缀)
        /// </summary>
        [EnumMember]
        NameWithOutExt,

        /// <summary>
        /// 提取后缀
        /// </summary>
        [EnumMember]
        ExtName,

        /// <summary>
        /// 提取路径
        /// </summary>
        [EnumMember]
        PathName,

        /// <summary>
        /// 提取路径/目录
        /// </summary>
        [EnumMember]
        FilePath,

        /// <summary>
        /// 提取文件名
        /// </summary>
        [EnumMember]
        FileName
    }
    [DataContract]
    public enum FilePathMode
    {
        [EnumMember]
        FileName,
        /// <summary>
        /// 输出相对路径
        /// </summary>
        [EnumMember]
        PathName
    }
    [DataContract]
    public enum FilePathType
    {
        [EnumMember]
        FileNameOrPath,
        [EnumMember]
        ExtName
    }

    [DataContract]
    public enum FileProcessMode
    {
        [EnumMember]
        Copy,
        [EnumMember]
        Cut
    }
    /// <summary>
    /// Digit (consecutive digits) is 0 and Digital is 3; they are distinct members, so code that
    /// branches on one does not cover the other.
    /// </summary>
    [DataContract]
    public enum MatchContentMode
    {

        /// <summary>
        /// 连续数字
        /// </summary>
        [EnumMember]
        Digit,

        /// <summary>
        /// 连续字母
        /// </summary>
        [EnumMember]
        Letter,

        /// <summary>
        /// 自定义
        /// </summary>
        [EnumMember]
        Custom,

        /// <summary>
        /// 数字
        /// </summary>
        [EnumMember]
        Digital,

        /// <summary>
        /// 非数字字符
        /// </summary>
        [EnumMember]
        Char
    }
    /// <summary>
    /// All is declared first, so it is the default, 0.
    /// </summary>
    [DataContract]
    public enum MatchRuleLogic
    {

        /// <summary>
        /// 全部规则有效
        /// </summary>
        [EnumMember]
        All,
        [EnumMember]
        AllowCurrent
    }
    [DataContract]
    public enum MatchValueMode
    {
        /// <summary>
        /// 当前单元格
        /// </summary>
        [EnumMember]
        CurrentCell,
        /// <summary>
        /// 右侧首个有效单元格
        /// </summary>
        [EnumMember]
        RightFirstCell

    }
    [DataContract]
    public enum NumberChangeMode
    {

        /// <summary>
        /// 百分比
        /// </summary>
        [EnumMember]
        Percent,
        /// <summary>
        /// 数字值
        /// </summary>
        [EnumMember]
        NubmerValue
    }
    /// <summary>
    /// A4_V is declared first and is the default, 0. The members follow a size-then-suffix pattern
    /// of two per paper size.
    /// </summary>
    [DataContract]
    public enum PaperType
    {
        /// <summary>
        /// A4纵向
        /// </summary>
        [EnumMember]
        A4_V,
        [EnumMember]
        A4_H,
        [EnumMember]
        A5_V,
        [EnumMember]
        A5_H,
        [EnumMember]
        A6_V,
        [EnumMember]
        A6_H
    }

    [DataContract]
    public enum QueryRuleCondition
    {
        [EnumMember]
        Equal,
        [EnumMember]
        Contain
    }

    [DataContract]
    public enum QueryRuleLogic
    {
        [EnumMember]
        And,
        [EnumMember]
        Or
    }

    [DataContract]
    public enum QueryRuleTextCondition
    {
        [EnumMember]
        Equal,
        [EnumMember]
        NotEqual,

        [EnumMember]
        Contain,

        [EnumMember]
        NotContain
    }

    /// <summary>
    /// The underlying type is byte, so the six conditions are 0 to 5. Casting a number to this enum
    /// is not range-checked, so a stored value outside 0 to 5 gives an unnamed condition rather
    /// than an error.
    /// </summary>
    [DataContract]
    public enum QueryRuleValueCondition : byte
    {
        [EnumMember]
        Equal,
        [EnumMember]
        NotEqual,

        [EnumMember]
        GreaterThan,

        [EnumMember]
        GreaterThanEqual,
        [EnumMember]
        LessThan,
        [EnumMember]
        LessThanEqual
    }
    [DataContract]
    public enum ResultOutputMode
    {
        /// <summary>
        /// 相同文件输出名称相同Sheet
        /// </summary>
        [EnumMember]
        OneFileMultiSheet,
        /// <summary>
        /// 相同文件输出名称相同Sheet，不同文件输出不同Sheet
        /// </summary>
        [EnumMember]
        OneFileOneSheet,

    }
    /// <summary>
    /// Digit is declared first and is therefore the default sequence style, 0.
    /// </summary>
    [DataContract]
    public enum SequenceMode
    {
        [EnumMember]
        Digit,
        [EnumMember]
        Chinese,
        [EnumMember]
        Letter,
        [EnumMember]
        Alpha,
        [EnumMember]
        Ordinal,
        [EnumMember]
        RomanLower,
        [EnumMember]
        RomanCapital,
        [EnumMember]
        Asian
    }

    [DataContract]
    public enum SplitMode
    {
        /// <summary>
        /// 文件内多个Sheet
        /// </summary>
        [EnumMember]
        OneFileMultiSheet,
        /// <summary>
        /// 不同文件依次设置
        /// </summary>
        [EnumMember]
        MultiFileOneSheet
    }

    /// <summary>
    /// No is declared first, so copying table heads is off unless a mode is set explicitly.
    /// </summary>
    [DataContract]
    public enum TableHeadCopyMode
    {
        [EnumMember]
        No,

        [EnumMember]
        CopyFirstHead,

        [EnumMember]
        CopyAllHead,
    }
    /// <summary>
    /// The fill and read providers below use these as follows. RightFirstCell means a cell to the
    /// right in the same row. BottomFirstCell means a cell below in the same column.
    /// </summary>
    [DataContract]
    public enum ValueLocation
    {
        /// <summary>
        /// 右侧第一个有效单元格
        /// </summary>
        [EnumMember]
        RightFirstCell,
        /// <summary>
        /// 下方第一个有效单元格
        /// </summary>
        [EnumMember]
        BottomFirstCell
    }
}
namespace CalraZo.Core.ParamInterface
{
    /// <summary>
    /// Names an output directory, where ISingleFileOutputParam names a single output file.
    /// </summary>
    public interface IMultiFileOutputParam : IOutputParam, INotifyPropertyChanged
    {
        string OutputDir { get; set; }
    }

    public interface IOwnerDataProvider
    {
        object ExtractValue(List<OutputColumnBaseRule> fieldList, int rowIndex);
    }
    /// <summary>
    /// Adds a sheet choice, a start row and a formula flag to single-file output.
    /// ConditionExcelTask requires its parameter type to implement this.
    /// </summary>
    public interface IQueryParam : ISingleFileOutputParam, IOutputParam, INotifyPropertyChanged
    {
        int SheetIndex { get; set; }
        int StartRow { get; set; }
        bool KeepFormulas { get; set; }
    }

    public interface ISingleFileOutputParam : IOutputParam, INotifyPropertyChanged
    {
        string OutputFile { get; set; }
    }
}
namespace CalraZo.Core.RuleInterface
{
    //  读取常量信息
    public interface IConstReadProvider
    {
        string ExtractValue(string val);
    }

    //  Cell查询结果
    public interface IContentQueryProvider
    {
        bool MatchResult(object cell);
    }

    /// <summary>
    /// 内容替换Provider（提供额外Rule参数入口）
    /// </summary>
    public interface IContentReplaceParentProvider : IContentReplaceProvider
    {
        /// <summary>
        /// This overload also passes the ConditionReplaceRule that owns the replacement, so an
        /// implementation can consult the parent's settings. ContentReplaceParentProvider leaves it
        /// abstract.
        /// </summary>
        bool ReplaceContent(IRow row, ICell cell, ConditionReplaceRule parentRule);
    }

    /// <summary>
    /// 内容替换Provider（简单参数入口）
    /// </summary>
    public interface IContentReplaceProvider
    {
        bool ReplaceContent(IRow row, ICell cell);
    }

    public interface IContentValidateProvider
    {
        /// <summary>
        /// Returns pass or fail. FieldTableRelationValidator returns true exactly when Results is
        /// empty after its pass.
        /// </summary>
        bool Validate(IWorkbook workbook, string validateFile);
        /// <summary>
        /// Holds the failures found by Validate. Each one is added per sheet with the offending
        /// value and a message.
        /// </summary>
        List<ValidateResult> Results { get; }
    }

    //  提取单元格值
    public interface IExcelDataExtractProvider
    {
        /// <summary>
        /// The workbook-level read. DataExtractProvider routes the indexed overload below to this
        /// one unless a subclass overrides it.
        /// </summary>
        object ExtractValue(IWorkbook workbook);
        object ExtractValue(IWorkbook workbook, int index);
    }

    public interface IExcelDataInputProvider
    {
        object ExtractValue(IRow row, int index);
    }

    //  拆分需要数据
    public interface IExcelDataReadProvider<T> where T : OutputColumnBaseRule
    {
        T ReadRule { get; }
    }

    public interface IExcelMergeDataInputProvider
    {
        /// <summary>
        /// Copies data from oldRow into newRow and reports success. The merge input providers below
        /// implement this through CopyColumns.
        /// </summary>
        bool InputValue(IRow newRow, IRow oldRow);
    }
    public interface IExcelSrcDataInputProvider
    {
        object ExtractValue(IRow row, int index);
    }
    public interface IFileNameOutputProvider
    {
        string GetData(ISheet sheet, int rowIndex);
    }

    public interface IMatchOutputRuleProvider
    {
        Dictionary<string, object> MatchData(IRow row, int rowIndex, ISheet sheet);

        /// <summary>
        /// The values matched from one row, one for each output column in order.
        /// </summary>
        List<object> MatchValues(IRow row, ISheet sheet);
    }
    /// <summary>
    /// T must be a ContentReadRule with a public parameterless constructor. Unlike the ReadRule of
    /// the read providers, this rule can also be set.
    /// </summary>
    public interface IReadMatchProvider<T> : ITextMatchProvider where T : ContentReadRule, new()
    {
        T MatchRule { get; set; }
    }

    public interface IRowQueryProvider
    {
        bool Match(IRow row);
    }
    /// <summary>
    /// Adds the typed query rule to the plain Match(row) contract, which stays usable without
    /// knowing T.
    /// </summary>
    public interface IRowQueryProvider<T> : IRowQueryProvider where T : ContentQueryRule, new()
    {
        T Rule { get; }
    }
    public interface ISequenceOutputProvider
    {
        object ExtractValue(int index);
    }
    public interface ITextMatchProvider
    {
        string MatchResult(string textContent);
    }

    public interface IValueDataRule
    {
        int Precision { get; set; }
    }

    public interface IWordDataExtractProvider
    {
        object ExtractValue(XWPFDocument document);
    }
    /// <summary>
    /// Exposes the typed read rule. The extract providers below take all of their settings from it.
    /// </summary>
    public interface IWordDataExtractProvider<T> : IWordDataExtractProvider where T : OutputColumnBaseRule, new()
    {
        T ReadRule { get; }
    }

    public interface IWordDataFillProvider
    {
        /// <summary>
        /// Fills the Word document with the data of the given sheet row and returns whether filling
        /// succeeded.
        /// </summary>
        bool FillData(ISheet sheet, int row, XWPFDocument document);
    }
    /// <summary>
    /// Exposes the typed fill rule. The fill providers below read table index, keyword and
    /// positions from it.
    /// </summary>
    public interface IWordDataFillProvider<T> : IWordDataFillProvider where T : DocDataFillRule
    {
        T FillRule { get; }
    }
}
namespace CalraZo.Core.Tasks
{
    /// <summary>
    /// Abstract base for query tasks whose parameter type must implement IQueryParam and have a
    /// public parameterless constructor. SheetIndex and StartRow default to 0, and KeepFormulas
    /// starts as true.
    /// </summary>
    public abstract class ConditionExcelTask<T> : ExcelOutSingFileTask<T> where T : IQueryParam, new()
    {
        protected ConditionExcelTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
        {
        }

        public int SheetIndex { get; set; }

        public int StartRow { get; set; }
        public bool KeepFormulas { get; set; } = true;
    }
}
namespace CalraZo.Core.Providers
{
    public abstract class ContentReplaceParentProvider<T> : ContentReplaceProvider<T>, IContentReplaceParentProvider where T : ReplaceRule
    {
        protected ContentReplaceParentProvider(T rule) : base(rule)
        {
        }

        public abstract bool ReplaceContent(IRow row, ICell cell, ConditionReplaceRule parentRule);
    }
    /// <summary>
    /// Column output providers compute one value from a source row. The row and index are passed
    /// through unchanged to the subclass.
    /// </summary>
    public abstract class DataColumnOutputProvider<T> : ExcelDataReadProvider<T>, IExcelDataInputProvider where T : OutputColumnBaseRule
    {
        protected DataColumnOutputProvider(T rule) : base(rule)
        {
        }

        public abstract object ExtractValue(IRow row, int index);
    }

    public abstract class DataExtractProvider<T> : ExcelDataReadProvider<T>, IExcelDataExtractProvider where T : OutputColumnBaseRule, new()
    {
        protected DataExtractProvider(T rule) : base(rule)
        {
        }

        /// <summary>
        /// Reads the value for the indexed item; by default the workbook-level value.
        /// </summary>
        public virtual object ExtractValue(IWorkbook workbook, int index) => ExtractValue(workbook);

        /// <summary>
        /// NoInlining stops the JIT from inlining this base method. The base returns null, so a
        /// subclass that overrides neither overload yields null from both.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object ExtractValue(IWorkbook workbook)
        {
            return null;
        }
    }
}
namespace Ledger.Reports.Fill
{
    internal class TableLocationFillProvider : WordFillProviders.WordDataFillProvider<TableLocationFillRule>
    {
        public TableLocationFillProvider(TableLocationFillRule rule) : base(rule)
        {
        }

        /// <summary>
        /// 将取值写入所选表格（表格索引小于1为所有表格）的定位单元格；有表格写入时为成功。
        /// </summary>
        public override bool FillData(ISheet sheet, int rowIndex, XWPFDocument document)
        {
            // GetFillValue gives the value for this sheet row. When it is null there is nothing to
            // write, so the document is left untouched and the fill reports failure.
            var value = GetFillValue(sheet, rowIndex)?.ToString();
            if (value == null) return false;
            // TableIndex is 1-based, and 0 or less selects every table. For example, 2 becomes
            // Skip(1).Take(1), the second table. An index beyond the table count selects nothing,
            // so the method returns false.
            var tables = FillRule.TableIndex < 1 ? document.Tables : document.Tables.Skip(FillRule.TableIndex - 1).Take(1);
            var filled = false;
            foreach (var table in tables)
            {
                // The position is located separately in each table, because a keyword can sit in a
                // different cell in each one.
                var (row, col) = LocateTable(table);
                // A null row or cell, including the (-1, -1) "not found" position, skips this
                // table without counting it as filled.
                var cell = table.GetRow(row)?.GetCell(col);
                if (cell == null) continue;
                // Only the first paragraph of the target cell receives the value. Any further
                // paragraphs in that cell are left as they are.
                var paragraph = cell.Paragraphs[0];
                // Runs are removed from the last down to index 1, so each removal leaves the
                // indices still to be visited valid. Run 0 survives and keeps its formatting for
                // the new text.
                for (int i = paragraph.Runs.Count - 1; i > 0; i--) paragraph.RemoveRun(i);
                (paragraph.Runs.FirstOrDefault() ?? paragraph.CreateRun()).SetText(value, 0);
                // One written table is enough for the whole call to report success.
                filled = true;
            }
            return filled;
        }

        /// <summary>
        /// 填充单元格的位置（从0开始）：指定了行号时为该行的填充列（默认第1列）；否则为含关键字的单元格所在行的填充列，
        /// 未指定列时为其右侧或下方的单元格；找不到时为 (-1, -1)。
        /// </summary>
        private (int, int) LocateTable(XWPFTable table)
        {
            // A set RowIndex takes priority over the keyword. For example, RowIndex 3 with no
            // ColIndex gives (2, 0), and with ColIndex 4 gives (2, 3). No check is made that this
            // cell exists.
            if (FillRule.RowIndex is int rowIndex) return (rowIndex - 1, (FillRule.ColIndex ?? 1) - 1);
            // Without a row number or a keyword there is nothing to search for.
            if (string.IsNullOrEmpty(FillRule.RowKeyword)) return (-1, -1);
            var comparison = FillRule.IgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            // Rows are scanned in order and cells left to right, so the first matching cell in
            // row-major order decides the position.
            for (int r = 0; r < table.Rows.Count; r++)
            {
                var cells = table.Rows[r].GetTableCells();
                for (int c = 0; c < cells.Count; c++)
                {
                    // This is a containment test, not equality. Case sensitivity follows
                    // IgnoreCase.
                    if (cells[c].GetText().IndexOf(FillRule.RowKeyword, comparison) < 0) continue;
                    if (FillRule.ColIndex is int colIndex) return (r, colIndex - 1);
                    // For a keyword at (1, 2), BottomFirstCell gives (2, 2) and otherwise the
                    // result is (1, 3). A set ColIndex replaces the column but keeps the keyword's
                    // row.
                    return FillRule.ValueLocation == ValueLocation.BottomFirstCell ? (r + 1, c) : (r, c + 1);
                }
            }
            return (-1, -1);
        }
    }
}
namespace Ledger.Reports.Replace
{
    internal class TemplateReplaceFillProvider : WordFillProviders.WordDataFillProvider<TemplateReplaceFillRule>
    {
        public TemplateReplaceFillProvider(TemplateReplaceFillRule rule) : base(rule)
        {
        }

        /// <summary>
        /// 将正文段落与表格（含嵌套表格）中的待替换内容替换为取值，内容被拆分到多个文本块时也能替换。
        /// </summary>
        public override bool FillData(ISheet sheet, int rowIndex, XWPFDocument document)
        {
            var value = GetFillValue(sheet, rowIndex)?.ToString();
            if (value == null) return false;
            // An empty OrgText skips replacement but still returns true. So does an OrgText that
            // never occurs in the document.
            if (!string.IsNullOrEmpty(FillRule.OrgText)) Replace(document, value);
            return true;
        }

        private void Replace(IBody body, string value)
        {
            foreach (var paragraph in body.Paragraphs) Replace(paragraph, value);
            // Table cells are bodies themselves, so Replace(cell, value) re-enters this overload
            // and also reaches tables nested inside cells.
            foreach (var cell in body.Tables.SelectMany(t => t.Rows).SelectMany(r => r.GetTableCells())) Replace(cell, value);
        }

        private void Replace(XWPFParagraph paragraph, string value)
        {
            var comparison = FillRule.IgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            // The run texts are joined so that a target split across several runs is still found.
            // Offsets in text map onto runs by their cumulative lengths.
            var text = string.Concat(paragraph.Runs.Select(r => r.Text));
            // The next search starts after the inserted value. A value that itself contains
            // OrgText is therefore not replaced again, and the loop always ends.
            for (int start = text.IndexOf(FillRule.OrgText, comparison); start >= 0; start = text.IndexOf(FillRule.OrgText, start + value.Length, comparison))
            {
                // Example: runs "Na", "me:{x" and "}" with OrgText "{x}" and value "Bob" give text
                // "Name:{x}", start 5 and end 8. The second run becomes "me:Bob", the third
                // becomes empty, and the first is untouched.
                int end = start + FillRule.OrgText.Length, position = 0;
                var written = false;
                foreach (var run in paragraph.Runs)
                {
                    var runText = run.Text ?? string.Empty;
                    int runStart = position;
                    position += runText.Length;
                    // Runs lying wholly before start or wholly at or after end are left unchanged.
                    if (position <= start || runStart >= end) continue;
                    // 首个覆盖待替换内容的文本块写入取值，其余文本块只去掉被覆盖的部分。
                    run.SetText(runText.Substring(0, Math.Max(start - runStart, 0)) + (written ? string.Empty : value) + runText.Substring(Math.Min(end - runStart, runText.Length)), 0);
                    written = true;
                }
                // Rebuilds text to match the edited runs, so the offsets from the next IndexOf
                // still line up with run positions.
                text = text.Substring(0, start) + value + text.Substring(end);
            }
        }
    }
}
namespace Ledger.Extract.Tables
{
    internal class TableDigitValueProvider : Ledger.Extract.Base.TableReadProviderBase<TableDigitValueRule>
    {
        public TableDigitValueProvider(TableDigitValueRule rule) : base(rule)
        {
        }

        /// <summary>
        /// 取值单元格数值之和乘以取值因子，按小数点精度舍入；没有数值时为 null。
        /// </summary>
        public override object ExtractValue(XWPFDocument document)
        {
            // Commas are stripped as thousands separators, then the text is trimmed and parsed
            // with NumberStyles.Any under the invariant culture. Cells that do not parse are
            // dropped rather than counted as zero.
            var numbers = ReadTableValues(document).Select(v => double.TryParse(v.ToString().Replace(",", "").Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var n) ? n : (double?)null)
                .Where(n => n != null).ToList();
            // Example: cells "1,200" and "300.5" sum to 1500.5. With Factor 2 and Precision 0 the
            // result is 3001.
            return numbers.Count == 0 ? null : Math.Round(numbers.Sum(n => n.Value) * ReadRule.Factor, ReadRule.Precision);
        }
    }
}
namespace Ledger.Extract.Digits
{
    /// <summary>
    /// Adds nothing to TableDigitValueProvider, so it reads and computes values exactly as that
    /// class does.
    /// </summary>
    internal class TableDigitValueRuleProvider : Ledger.Extract.Tables.TableDigitValueProvider
    {
        public TableDigitValueRuleProvider(TableDigitValueRule rule) : base(rule)
        {
        }

    }
}
namespace Ledger.Extract.MultiValues
{
    internal class TableMultiValueProvider : WordDataExtractProvider<TableMultiValueDataRule>
    {
        public TableMultiValueProvider(TableMultiValueDataRule rule) : base(rule)
        {
        }

        /// <summary>
        /// 各取值规则的数值之和，按小数点精度舍入；没有数值时为 null。
        /// </summary>
        public override object ExtractValue(XWPFDocument document)
        {
            // OfType<double> keeps only boxed doubles, so a null provider or a null, string or
            // other numeric result is skipped. Example: results 1.25, null and 2.5 with Precision
            // 2 give 3.75.
            var numbers = (ReadRule.Values ?? []).Select(v => (object)v.Provider?.ExtractValue(document)).OfType<double>().ToList();
            return numbers.Count == 0 ? null : Math.Round(numbers.Sum(), ReadRule.Precision);
        }
    }
}
namespace Ledger.Extract.Base
{
    internal abstract class TableReadProviderBase<T> : WordDataExtractProvider<T> where T : TableReadValueRule, new()
    {
        protected TableReadProviderBase(T rule) : base(rule)
        {
        }

        /// <summary>
        /// 取值单元格的文本：表格索引（从1开始，小于1为全部表格）中取值行号与列号（从1开始）处的单元格；设置了取值关键字时，
        /// 为含有关键字（模糊匹配为包含，可忽略大小写）的单元格右侧或下方第一个非空单元格。不循环累加时只取第一个。
        /// </summary>
        protected List<object> ReadTableValues(XWPFDocument document)
        {
            // Table selection works like the fill provider's: a 1-based index, where 0 or less
            // means all tables and an index past the end means none.
            var tables = ReadRule.TableIndex < 1 ? document.Tables : document.Tables.Skip(ReadRule.TableIndex - 1).Take(1);
            var values = new List<object>();
            foreach (var table in tables)
            {
                if (string.IsNullOrWhiteSpace(ReadRule.RowKeyword))
                {
                    // Without a keyword, RowIndex and ColIndex (both 1-based) name one fixed cell
                    // per table. Blank text is not collected.
                    var text = table.GetRow(ReadRule.RowIndex - 1)?.GetCell(ReadRule.ColIndex - 1)?.GetText();
                    if (!string.IsNullOrWhiteSpace(text)) values.Add(text);
                    continue;
                }
                // Every cell that matches the keyword contributes a value. Matches in several rows
                // or tables therefore yield several values.
                for (int r = 0; r < table.NumberOfRows; r++)
                {
                    var cells = table.GetRow(r).GetTableCells();
                    for (int c = 0; c < cells.Count; c++)
                    {
                        if (!IsKeyword(cells[c].GetText())) continue;
                        // With RightFirstCell the value is the first non-blank cell after the
                        // match in the same row. Otherwise it is the first non-blank cell at the
                        // same column index in the following rows. When none is found, nothing is
                        // added.
                        var value = ReadRule.ValueLocation == ValueLocation.RightFirstCell
                            ? cells.Skip(c + 1).Select(x => x.GetText()).FirstOrDefault(t => !string.IsNullOrWhiteSpace(t))
                            : Enumerable.Range(r + 1, table.NumberOfRows - r - 1).Select(i => table.GetRow(i).GetCell(c)?.GetText()).FirstOrDefault(t => !string.IsNullOrWhiteSpace(t));
                        if (value != null) values.Add(value);
                    }
                }
            }
            // With AllowForValue off, only the first value is kept, in order of table, then row,
            // then column.
            return ReadRule.AllowForValue ? values : values.Take(1).ToList();
        }

        private bool IsKeyword(string text)
        {
            var comparison = ReadRule.IgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            // Cell text is trimmed before comparison, and null text counts as empty.
            text = text?.Trim() ?? string.Empty;
            // IsObscure switches between a containment test and a whole-text equality test.
            return ReadRule.IsObscure ? text.IndexOf(ReadRule.RowKeyword, comparison) >= 0 : string.Equals(text, ReadRule.RowKeyword, comparison);
        }
    }
}
namespace Ledger.Extract.Texts
{
    internal class TableTextValueProvider : Ledger.Extract.Base.TableReadProviderBase<TableTextValueRule>
    {
        public TableTextValueProvider(TableTextValueRule rule) : base(rule)
        {
        }

        /// <summary>
        /// 取值单元格的文本（循环累加时以逗号连接），按设置移除空格与换行符并替换文本。
        /// </summary>
        public override object ExtractValue(XWPFDocument document)
        {
            // Collected values are joined with commas. A single value passes through unchanged,
            // and no values give an empty string.
            var text = string.Join(",", ReadTableValues(document));
            // Only ASCII spaces and U+3000 ideographic spaces are removed. Tabs and other
            // whitespace stay.
            if (ReadRule.RemoveBlankSpace) text = text.Replace(" ", string.Empty).Replace("\u3000", string.Empty);
            if (ReadRule.RemoveLine) text = text.Replace("\r", string.Empty).Replace("\n", string.Empty);
            // The replacement runs after the removals, so ReplaceOrgStr is matched against the
            // already-stripped text. A null target simply deletes the matches.
            return string.IsNullOrEmpty(ReadRule.ReplaceOrgStr) ? text : text.Replace(ReadRule.ReplaceOrgStr, ReadRule.ReplaceTargetStr ?? string.Empty);
        }
    }
}
namespace Ledger.Merge.Columns
{
    internal class ColumnFieldMergeProvider : Ledger.Merge.Base.ColumnMergeReadProviderBase<ColumnFieldReadRule>
    {
        public ColumnFieldMergeProvider(ColumnFieldReadRule rule) : base(rule)
        {
        }

        /// <summary>
        /// 表头行（表头结束行之前）中文本为表头关键字的列在该行的值。
        /// </summary>
        public override object ExtractValue(IRow row, int index)
        {
            // The header is searched in rows 0 to StartRow-2, always including row 0. For example,
            // StartRow 3 searches rows 0 and 1, and StartRow 2 or less searches only row 0.
            // Missing rows are skipped, and the first cell whose trimmed text equals TableHead
            // exactly is used.
            var header = Enumerable.Range(0, Math.Max(ReadRule.StartRow - 1, 1)).Select(row.Sheet.GetRow).Where(r => r != null)
                .SelectMany(r => r.Cells).FirstOrDefault(c => c.ToString().Trim() == ReadRule.TableHead);
            // Without a matching header the rule's default value is returned. Otherwise the value
            // is read from the current row at the header's column.
            return header == null ? ReadRule.DefaultValue : ExtractValue(row.Sheet, row.RowNum, header.ColumnIndex);
        }
    }
}
namespace Ledger.Merge.Locations
{
    internal class ColumnLocationMergeProvider : Ledger.Merge.Base.ColumnMergeReadProviderBase<ColumnLocationReadRule>
    {
        public ColumnLocationMergeProvider(ColumnLocationReadRule rule) : base(rule)
        {
        }

        /// <summary>
        /// 列索引所指列在该行的值。
        /// </summary>
        public override object ExtractValue(IRow row, int index)
        {
            // The column text is converted by MatchHelper.LetterToNumber. A negative result makes
            // the base overload return the default value.
            return ExtractValue(row.Sheet, row.RowNum, MatchHelper.LetterToNumber(ReadRule.ColIndex));
        }
    }
}
namespace Ledger.Merge.Base
{
    internal abstract class ColumnMergeReadProviderBase<T> : DataColumnOutputProvider<T> where T : ColumnReadRule
    {
        protected ColumnMergeReadProviderBase(T rule) : base(rule)
        {
        }

        /// <summary>
        /// Overload that takes an explicit sheet and coordinates. It is protected, so only merge
        /// providers in this hierarchy can reach it. Numbers come as double; an empty or missing
        /// cell gives the rule's default value.
        /// </summary>
        protected virtual object ExtractValue(ISheet sheet, int rowIndex, int columnIndex)
        {
            // A negative column, a missing row or a missing cell all lead to a null cell, and so
            // to the default value.
            var cell = columnIndex < 0 ? null : sheet.GetRow(rowIndex)?.GetCell(columnIndex);
            // Cells whose text is empty or whitespace also give the default value rather than an
            // empty string.
            return cell == null || string.IsNullOrWhiteSpace(cell.ToString()) ? ReadRule.DefaultValue : FieldReadHelper.CellValue(cell);
        }
    }
}
namespace Ledger.Merge.Inputs
{
    internal class InputColumnMergeProvider : MergeDataInputProviders.MergeDataInputBase<InputColumnReadRule>, IExcelMergeDataInputProvider
    {
        public InputColumnMergeProvider(InputColumnReadRule rule) : base(rule)
        {
        }

        /// <summary>
        /// Copies the cell of the value column from oldRow into newRow.
        /// </summary>
        public override bool InputValue(IRow newRow, IRow oldRow)
        {
            // The same index is passed as both start and end column, so exactly one column is
            // copied.
            return CopyColumns(newRow, oldRow, Rule.ColIndex, Rule.ColIndex);
        }
    }
}
namespace Ledger.Merge.MultiInputs
{
    internal class InputMultiColumnMergeProvider : MergeDataInputProviders.MergeDataInputBase<InputMultiColumnReadRule>, IExcelMergeDataInputProvider
    {
        public InputMultiColumnMergeProvider(InputMultiColumnReadRule rule) : base(rule)
        {
        }

        /// <summary>
        /// Copies the cells from the start to the end column of oldRow into newRow.
        /// </summary>
        public override bool InputValue(IRow newRow, IRow oldRow)
        {
            // The range runs from StartColIndex to EndColIndex as set on the rule. How CopyColumns
            // treats them is decided in the base class.
            return CopyColumns(newRow, oldRow, Rule.StartColIndex, Rule.EndColIndex);
        }
    }
}
namespace Ledger.Merge.Rows
{
    internal class RowColumnMergeProvider : DataColumnOutputProvider<RowColumnReadRule>
    {
        public RowColumnMergeProvider(RowColumnReadRule rule) : base(rule)
        {
        }

        /// <summary>
        /// 取值行号与列号所指的固定单元格的值（每行相同），为空时为列默认值。
        /// </summary>
        public override object ExtractValue(IRow row, int index)
        {
            // A set RowIndex (1-based) fixes one sheet row for every output row. When it is unset,
            // the current row is used.
            var fixedRow = ReadRule.RowIndex is { } r ? row.Sheet.GetRow(r - 1) : row;
            var value = fixedRow == null ? string.Empty : ReadValue(fixedRow, ReadRule.ColIndex);
            // Only null or an empty string falls back to the default. Non-string values such as
            // numbers are returned as they are.
            return string.IsNullOrEmpty(value as string) ? ReadRule.DefaultValue : value;
        }
    }
}
namespace Ledger.Validate.Fields
{
    internal class FieldTableRelationValidator : SheetRules.SheetValidateProvider<FieldTableRelationValidateRule>
    {
        public FieldTableRelationValidator(FieldTableRelationValidateRule rule) : base(rule)
        {
        }

        /// <summary>
        /// 关键字定位的每个字段值须存在于关联表中。
        /// </summary>
        public override bool Validate(IWorkbook workbook, string validateFile)
        {
            // The base validation runs before any sheet is checked.
            base.Validate(workbook, validateFile);
            foreach (var sheet in GetSheets(workbook))
            {
                // The found fields are materialized with ToList before the loop adds any results.
                foreach (var (key, value) in FindFields(sheet, Rule.KeyWord, string.Empty, Rule.ColIndex, Rule.IsObscure).ToList())
                {
                    // Each found value is trimmed and turned into a string before it is looked up.
                    // A failure is reported with the value, or with the key when the value is
                    // null.
                    if (!ValidateRelation(workbook, value?.ToString()?.Trim()))
                        AddResult(sheet.SheetName, value ?? key, "字段值在关联表中不存在");
                }
            }
            // The pass succeeds only when no failure has been recorded, counting results added by
            // the base call as well.
            return Results.Count == 0;
        }

        /// <summary>
        /// 关联表（未设置表名时为含有关联表查询关键字的工作表）的关联表取值列（为空为所有列）中有该值。
        /// </summary>
        private bool ValidateRelation(IWorkbook workbook, object validateValue)
        {
            // With a sheet name, only that sheet is searched, and a missing sheet means no sheets,
            // so every value fails. Without a name, every sheet in which RelationKeyWord is found
            // is searched.
            var sheets = string.IsNullOrWhiteSpace(Rule.RelationSheetName)
                ? workbook.GetSheetIter()
                    .Where(s => FindFields(s, Rule.RelationKeyWord, string.Empty, string.Empty, Rule.IsObscure).Any())
                : new[] { workbook.GetSheet(Rule.RelationSheetName) }.Where(s => s != null);
            // The column letter is converted to a number. A negative result means every cell of
            // each row is compared.
            var col = MatchHelper.LetterToNumber(Rule.RelationColIndex);
            // Trimmed cell text must equal the value exactly and case-sensitively. Any() stops at
            // the first match.
            return sheets.SelectMany(s => s.GetRowIter())
                .SelectMany(r => col < 0 ? r.Cells : new List<ICell> { r.GetCell(col) })
                .Any(c => c?.ToString()?.Trim() == validateValue?.ToString());
        }
    }
}
