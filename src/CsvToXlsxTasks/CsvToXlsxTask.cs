/*
 * Converts each selected CSV file into an .xlsx workbook holding one sheet named after the file.
 * Start reports progress, then calls ConvertFile, which splits the text with ReadCsv, writes one
 * sheet row per CSV line, can prepend an order-number column and a styled header row, and stores
 * number-like fields as numbers through IsNumber.
 */
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Tasks;
using CalraZo.Utils;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.Globalization;
using System.Text;

// ReSharper disable StringLiteralTypo

namespace CsvToXlsxTasks;

/// <summary>
/// CSV文件转XlSX文件类
/// </summary>
internal class CsvToXlsxTask : OutMultiFileDataTask, IExcelOutMultiFileTask, IDataAnalysisTask
{
    public CsvToXlsxTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
    {
    }

    private CsvConvertXlsxParam ConvertParam
    {
        get => Param as CsvConvertXlsxParam;
        set => Param = value;
    }

    /// <summary>
    /// 逐个转换添加的CSV文件；回调返回 false 时停止。
    /// </summary>
    public override bool Start(Func<ReportProgress, bool> reportProgressEvent)
    {
        for (int i = 0; i < SrcFiles.Length; i++)
        {
            // Progress uses a one-based index; a false reply stops the run before this file is
            // read and makes Start return false.
            if (!reportProgressEvent(new ReportProgress(SrcFiles.Length, i + 1, SrcFiles[i]))) return false;
            if (!ConvertFile(SrcFiles[i], ".xlsx", reportProgressEvent)) return false;
        }
        return true;
    }

    #region Public 方法

    /// <summary>
    /// 从csv文件格式批量转换为xlsx文件格式。
    /// </summary>
    public bool ConvertFile(string filePath, string extName, Func<ReportProgress, bool> ReportProgressEvent)
    {
        var rows = ReadCsv(File.ReadAllText(filePath), ConvertParam.SplitChar);
        IWorkbook book = new XSSFWorkbook();
        var sheet = book.CreateSheet(NPOI.SS.Util.WorkbookUtil.CreateSafeSheetName(Path.GetFileNameWithoutExtension(filePath)));
        var titleStyle = DefaultTitleCellStyle(book);
        // With the order column on, every CSV field moves one column right.
        int offset = ConvertParam.AddOrderColumn ? 1 : 0;
        for (int r = 0; r < rows.Count; r++)
        {
            var row = sheet.CreateRow(r);
            bool header = r == 0 && ConvertParam.IsFirstRowTableHead;
            if (offset == 1)
            {
                var order = row.CreateCell(0);
                // Data rows are numbered from 1 either way: with a header, sheet row 1 gets 1;
                // without one, sheet row 0 gets 1.
                if (header) order.SetCellValue("序号");
                else order.SetCellValue(r + (ConvertParam.IsFirstRowTableHead ? 0 : 1));
            }
            for (int c = 0; c < rows[r].Count; c++)
            {
                var cell = row.CreateCell(c + offset);
                var text = rows[r][c];
                // Header fields always stay text, even when they look numeric.
                if (!header && IsNumber(text, out var number)) cell.SetCellValue(number);
                else cell.SetCellValue(text);
            }
            // Styling runs after all cells exist, so the order cell is styled too.
            if (header) foreach (var cell in row.Cells) cell.CellStyle = titleStyle;
        }
        // The file name is the source's base name plus extName, e.g. data.csv with .xlsx gives
        // data.xlsx; the rest of the path comes from OutputPath.
        WriteTargetFile(book, OutputPath(filePath, Path.GetFileNameWithoutExtension(filePath) + extName));
        return true;
    }

    #endregion Public 方法

    /// <summary>
    /// 按分割字符拆分CSV文本为行与字段；双引号括起的字段原样保留（其中的分割字符与换行不拆分，两个双引号为一个双引号）。
    /// </summary>
    private static List<List<string>> ReadCsv(string text, string separator)
    {
        var rows = new List<List<string>>();
        var row = new List<string>();
        var field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            // Inside quotes, separators and line breaks stay text, a doubled quote adds one quote
            // and a single quote closes the quoting; later characters still join the same field,
            // so "ab"c gives abc.
            if (quoted)
            {
                if (c != '"') field.Append(c);
                else if (i + 1 < text.Length && text[i + 1] == '"') field.Append(text[++i]);
                else quoted = false;
            }
            else if (c == '"' && field.Length == 0) quoted = true;
            else if (string.CompareOrdinal(text, i, separator, 0, separator.Length) == 0)
            {
                // The separator may be several characters; it is matched ordinally at i, and i
                // then skips its remaining characters.
                row.Add(field.ToString());
                field.Clear();
                i += separator.Length - 1;
            }
            else if (c == '\r' || c == '\n')
            {
                // CRLF counts as one break; a lone CR or LF also ends a row, and an empty line
                // gives a row with one empty field.
                if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                row.Add(field.ToString());
                field.Clear();
                rows.Add(row);
                row = [];
            }
            else field.Append(c);
        }
        // Text ending in a line break leaves nothing pending, so no extra empty row is added.
        if (field.Length > 0 || row.Count > 0)
        {
            row.Add(field.ToString());
            rows.Add(row);
        }
        return rows;
    }

    /// <summary>
    /// 数值文本（不含以0开头的编号，如 "007"）。
    /// </summary>
    private static bool IsNumber(string text, out double number)
    {
        number = 0;
        // Leading minus signs are ignored for the zero check, so 007 and -012 stay text while 0
        // and 0.5 may parse.
        var t = text.TrimStart('-');
        // Float with the invariant culture accepts a dot, an exponent and surrounding spaces but
        // no thousands separators: 1e3 becomes 1000, 1,234 stays text.
        return !(t.Length > 1 && t[0] == '0' && t[1] != '.') && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
    }
}
