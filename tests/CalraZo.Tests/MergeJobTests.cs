using CalraZo.Core.Rules.MergeReadRules;
using CalraZo.Core.Rules.Other;
using CalraZo.MergeFile.Addin;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace CalraZo.Tests;

public class MergeJobTests
{
    private static string dir;

    private static string Save(string name, Dictionary<string, object[][]> sheets)
    {
        var book = new XSSFWorkbook();
        foreach (var pair in sheets)
        {
            var rows = pair.Value;
            var sheet = book.CreateSheet(pair.Key);
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++)
                {
                    var cell = (sheet.GetRow(r) ?? sheet.CreateRow(r)).CreateCell(c);
                    if (rows[r][c] is double d) cell.SetCellValue(d); else cell.SetCellValue((string)rows[r][c]);
                }
        }
        var file = Path.Combine(dir, name);
        using var stream = File.Create(file);
        book.Write(stream);
        return file;
    }

    /// <summary>Three months of sales, 销售 and 费用 sheets; the March 销售 sheet has an extra 备注 column.</summary>
    private static string[] Months()
    {
        dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return new[] { 1, 2, 3 }.Select(m => Save($"{m}月.xlsx", new()
        {
            ["销售"] = m == 3 ? [["产品", "数量", "备注"], ["苹果", 3.0 * m, "新"], ["梨", 1.0 * m, ""], ["合计", 4.0 * m, ""]] : [["产品", "数量"], ["苹果", 3.0 * m], ["梨", 1.0 * m], ["合计", 4.0 * m]],
            ["费用"] = [["项目", "金额"], ["房租", 100.0 * m]],
        })).ToArray();
    }

    private static IWorkbook Open(string file)
    {
        using var stream = File.OpenRead(file);
        return WorkbookFactory.Create(stream);
    }

    private static string[] Row(ISheet sheet, int r) => Enumerable.Range(0, sheet.GetRow(r).LastCellNum).Select(c => sheet.GetRow(r).GetCell(c)?.ToString() ?? "").ToArray();

    [Fact]
    public void SameColumnsOfAllFilesGoUnderTheUnionOfHeaderNames()
    {
        var files = Months();
        var document = new FileMergeColumnDocument();
        document.Param.OutputFile = Path.Combine(dir, "out.xlsx");
        document.Param.StartRow = 2;

        Assert.True(document.CreateTask(files).Start(_ => true));

        var sheet = Open(document.Param.OutputFile).GetSheetAt(0);
        Assert.Equal(["产品", "数量", "备注"], Row(sheet, 0));
        Assert.Equal(["苹果", "3", ""], Row(sheet, 1));
        Assert.Equal(["苹果", "9", "新"], Row(sheet, 7));
        Assert.Equal(9, sheet.LastRowNum);
    }

    [Fact]
    public void EachSheetOfEachFileBecomesASheetNamedAfterItsFile()
    {
        var files = Months();
        var document = new FileMergeToMultiSheetDocument();
        document.Param.OutputFile = Path.Combine(dir, "out.xlsx");
        document.Param.SheetIndex = -1;

        Assert.True(document.CreateTask(files).Start(_ => true));

        var book = Open(document.Param.OutputFile);
        Assert.Equal(["1月-销售", "1月-费用", "2月-销售", "2月-费用", "3月-销售", "3月-费用"], Enumerable.Range(0, book.NumberOfSheets).Select(book.GetSheetName));
        Assert.Equal(["苹果", "9", "新"], Row(book.GetSheet("3月-销售"), 1));
    }

    [Fact]
    public void SheetsOfTheSameNameAreAppendedAndTablesPickTheirColumnsUpToTheEndText()
    {
        var files = Months();
        var document = new FileMergeSheetDocument();
        document.Param.OutputFile = Path.Combine(dir, "out.xlsx");
        document.Param.SheetIndex = -1;
        document.Param.StartRow = 2;
        document.Param.Tables = [new MergeOutputTable
        {
            SheetName = "销售", RowEndStr = "合计",
            ValueReadDataRules = [new ColumnFieldReadRule { FieldName = "品名", TableHead = "产品", StartRow = 2 }, new ColumnLocationReadRule { FieldName = "件数", ColIndex = "B" }, new RowColumnReadRule { FieldName = "表头", ColIndex = "A", RowIndex = 1 }]
        }];

        Assert.True(document.CreateTask(files).Start(_ => true));

        var book = Open(document.Param.OutputFile);
        var sales = book.GetSheet("销售");
        Assert.Equal(["品名", "件数", "表头"], Row(sales, 0));
        Assert.Equal(["梨", "2", "产品"], Row(sales, 4));
        Assert.Equal(6, sales.LastRowNum);
        var costs = book.GetSheet("费用");
        Assert.Equal(["项目", "金额"], Row(costs, 0));
        Assert.Equal(["房租", "300"], Row(costs, 3));
    }

    [Fact]
    public void AllFilesGoIntoOneSheetUnderTheFirstHeader()
    {
        var files = Months();
        var document = new FileMergeToSheetDocument();
        document.Param.OutputFile = Path.Combine(dir, "out.xlsx");
        document.Param.StartRow = 2;

        Assert.True(document.CreateTask(files).Start(_ => true));

        var sheet = Open(document.Param.OutputFile).GetSheetAt(0);
        Assert.Equal(["产品", "数量"], Row(sheet, 0));
        Assert.Equal(["合计", "8"], Row(sheet, 6));
        Assert.Equal(["苹果", "9", "新"], Row(sheet, 7));
        Assert.Equal(9, sheet.LastRowNum);
    }

    [Fact]
    public void SourceRowsAreFilledBackIntoTheRowsOfTheirKeyAndUnknownKeysLeftAlone()
    {
        dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        var input = Save("input.xlsx", new() { ["汇总"] = [["编码", "名称", "数量", "单价"], ["A", "苹果", "", ""], ["B", "梨", "", ""]] });
        string[] files = [Save("s1.xlsx", new() { ["S"] = [["编码", "名称", "数量", "单价"], ["B", "梨", 5.0, 2.0]] }), Save("s2.xlsx", new() { ["S"] = [["编码", "名称", "数量", "单价"], ["Z", "无", 9.0, 9.0]] })];
        var document = new FileMergeInputDocument();
        document.Param.OutputFile = Path.Combine(dir, "out.xlsx");
        document.Param.InputFile = input;
        document.Param.ConditionColIndex = "A";
        document.Param.StartRow = 2;
        document.Param.InputRules = [new InputMultiColumnReadRule { StartColIndex = "C", EndColIndex = "D" }];

        Assert.True(document.CreateTask(files).Start(_ => true));

        var sheet = Open(document.Param.OutputFile).GetSheetAt(0);
        Assert.Equal(["A", "苹果", "", ""], Row(sheet, 1));
        Assert.Equal(["B", "梨", "5", "2"], Row(sheet, 2));
        Assert.Equal(2, sheet.LastRowNum);
    }
}
