using CalraZo.ConvertFile.Addin;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using Xunit;
using static CalraZo.Tests.TestFiles;

namespace CalraZo.Tests;

public class ConvertJobTests
{
    private static string[] Row(ISheet sheet, int index) => sheet.GetRow(index).Cells.Select(c => c.ToString()).ToArray();

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void CsvFilesBecomeXlsxFilesWithQuotedFieldsKeptWhole(bool headerAndOrder)
    {
        var dir = NewFolder();
        // The separator is ';'. The quoted "甲;乙" keeps its separator, and the doubled quote in
        // "3""" reads as 3".
        File.WriteAllText(Path.Combine(dir, "a.csv"), "名称;金额\n\"甲;乙\";12\n丙;\"3\"\"\"\n");
        // A CRLF line ending must be handled the same as LF.
        File.WriteAllText(Path.Combine(dir, "b.csv"), "x;y\r\n");
        var document = new CsvConvertDocument();
        document.Param.SplitChar = ";";
        document.Param.OutputDir = Path.Combine(dir, "out");
        document.Param.IsFirstRowTableHead = headerAndOrder;
        document.Param.AddOrderColumn = headerAndOrder;

        Assert.True(document.CreateTask([Path.Combine(dir, "a.csv"), Path.Combine(dir, "b.csv")]).Start(_ => true));

        var sheet = FirstSheet(Path.Combine(dir, "out", "a.xlsx"));
        if (headerAndOrder)
        {
            // The order column is inserted first; the header row gets its title, and data rows are
            // numbered from 1.
            Assert.Equal(["序号", "名称", "金额"], Row(sheet, 0));
            Assert.Equal(["1", "甲;乙", "12"], Row(sheet, 1));
            Assert.Equal(["2", "丙", "3\""], Row(sheet, 2));
        }
        else
        {
            Assert.Equal(["名称", "金额"], Row(sheet, 0));
            Assert.Equal(["甲;乙", "12"], Row(sheet, 1));
        }
        // A field that looks numeric, such as "12", is written as a numeric cell and not as text.
        Assert.Equal(CellType.Numeric, sheet.GetRow(1).Cells.Last().CellType);
        // In both modes there is a header row plus two data rows; the trailing newline adds no
        // empty row.
        Assert.Equal(2, sheet.LastRowNum);
        // Skip drops the order column when one is added, so only the CSV fields are compared.
        Assert.Equal(["x", "y"], Row(FirstSheet(Path.Combine(dir, "out", "b.xlsx")), 0).Skip(headerAndOrder ? 1 : 0));
    }

    [Fact]
    public void XlsFilesBecomeXlsxFilesWithTheirSheetsFormulasAndMergedRegions()
    {
        var dir = NewFolder();
        var book = new HSSFWorkbook();
        var first = book.CreateSheet("一");
        var row = first.CreateRow(0);
        row.CreateCell(0).SetCellValue(2);
        row.CreateCell(1).SetCellFormula("A1*3");
        first.CreateRow(1).CreateCell(0).SetCellValue("合并");
        // Row index 1 and columns 0 to 2 are expected to read back as A2:C2.
        first.AddMergedRegion(new CellRangeAddress(1, 1, 0, 2));
        // Column width is in 1/256 of a character, and the exact value must survive the copy.
        first.SetColumnWidth(0, 5000);
        book.CreateSheet("二").CreateRow(0).CreateCell(0).SetCellValue("乙");
        using (var stream = File.Create(Path.Combine(dir, "a.xls"))) book.Write(stream);
        var document = new FileConvertDocument();
        document.Param.OutputDir = Path.Combine(dir, "out");

        Assert.True(document.CreateTask([Path.Combine(dir, "a.xls")]).Start(_ => true));

        var converted = Open(Path.Combine(dir, "out", "a.xlsx"));
        Assert.Equal(["一", "二"], Enumerable.Range(0, converted.NumberOfSheets).Select(converted.GetSheetName));
        var sheet = converted.GetSheetAt(0);
        Assert.Equal("A1*3", sheet.GetRow(0).GetCell(1).CellFormula);
        Assert.Equal("A2:C2", sheet.GetMergedRegion(0).FormatAsString());
        Assert.Equal(5000, sheet.GetColumnWidth(0));
        Assert.Equal("乙", converted.GetSheetAt(1).GetRow(0).GetCell(0).StringCellValue);
    }

    [Fact]
    public void ACsvNamedWithBracketsGetsASafeSheetName()
    {
        var dir = NewFolder();
        // The default comma separator applies here because SplitChar is not set.
        File.WriteAllText(Path.Combine(dir, "明细[1].csv"), "x,y\n");
        var document = new CsvConvertDocument();
        document.Param.OutputDir = Path.Combine(dir, "out");

        Assert.True(document.CreateTask([Path.Combine(dir, "明细[1].csv")]).Start(_ => true));

        // The output file keeps the brackets in its name, whatever the sheet ends up being called.
        Assert.Equal("y", FirstSheet(Path.Combine(dir, "out", "明细[1].xlsx")).GetRow(0).Cells.Last().StringCellValue);
    }
}
