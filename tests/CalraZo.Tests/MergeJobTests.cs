using CalraZo.Core.Rules.MergeReadRules;
using CalraZo.Core.Rules.Other;
using CalraZo.MergeFile.Addin;
using NPOI.SS.UserModel;
using Xunit;
using static CalraZo.Tests.TestFiles;

namespace CalraZo.Tests;

public class MergeJobTests
{
    /// <summary>
    /// Shared by the helpers. xUnit runs the tests of one class one after another, so each test's
    /// folder stays set until it ends.
    /// </summary>
    private static string dir;

    /// <summary>Three months of sales, 销售 and 费用 sheets; the March 销售 sheet has an extra 备注 column.</summary>
    private static string[] Months()
    {
        dir = NewFolder();
        // Quantities are 3m for 苹果, 1m for 梨 and 4m for 合计, where m is the month number.
        return new[] { 1, 2, 3 }.Select(m => SaveSheets(dir, $"{m}月.xlsx", new()
        {
            ["销售"] = m == 3 ? [["产品", "数量", "备注"], ["苹果", 3.0 * m, "新"], ["梨", 1.0 * m, ""], ["合计", 4.0 * m, ""]] : [["产品", "数量"], ["苹果", 3.0 * m], ["梨", 1.0 * m], ["合计", 4.0 * m]],
            ["费用"] = [["项目", "金额"], ["房租", 100.0 * m]],
        })).ToArray();
    }

    /// <summary>
    /// Reading up to LastCellNum returns missing cells as "", so short rows compare at full width.
    /// </summary>
    private static string[] Row(ISheet sheet, int r) => Enumerable.Range(0, sheet.GetRow(r).LastCellNum).Select(c => sheet.GetRow(r).GetCell(c)?.ToString() ?? "").ToArray();

    [Fact]
    public void SameColumnsOfAllFilesGoUnderTheUnionOfHeaderNames()
    {
        var files = Months();
        var document = new FileMergeColumnDocument();
        document.Param.OutputFile = Path.Combine(dir, "out.xlsx");
        document.Param.SheetIndex = 0;
        // StartRow 2 makes row 1 the header of every file.
        document.Param.StartRow = 2;

        Assert.True(document.CreateTask(files).Start(_ => true));

        var sheet = Open(document.Param.OutputFile).GetSheetAt(0);
        // 备注 from the March file joins the header union.
        Assert.Equal(["产品", "数量", "备注"], Row(sheet, 0));
        Assert.Equal(["苹果", "3", ""], Row(sheet, 1));
        // Each file adds three rows, so rows 1 to 3 come from January, 4 to 6 from February and 7
        // to 9 from March; that gives LastRowNum 9.
        Assert.Equal(["苹果", "9", "新"], Row(sheet, 7));
        Assert.Equal(9, sheet.LastRowNum);
    }

    [Fact]
    public void EachSheetOfEachFileBecomesASheetNamedAfterItsFile()
    {
        var files = Months();
        var document = new FileMergeToMultiSheetDocument();
        document.Param.OutputFile = Path.Combine(dir, "out.xlsx");

        Assert.True(document.CreateTask(files).Start(_ => true));

        var book = Open(document.Param.OutputFile);
        // Sheets are named file name, then "-", then sheet name, in file order and then sheet
        // order.
        Assert.Equal(["1月-销售", "1月-费用", "2月-销售", "2月-费用", "3月-销售", "3月-费用"], Enumerable.Range(0, book.NumberOfSheets).Select(book.GetSheetName));
        Assert.Equal(["苹果", "9", "新"], Row(book.GetSheet("3月-销售"), 1));
    }

    [Fact]
    public void SheetsOfTheSameNameAreAppendedAndTablesPickTheirColumnsUpToTheEndText()
    {
        var files = Months();
        var document = new FileMergeSheetDocument();
        document.Param.OutputFile = Path.Combine(dir, "out.xlsx");
        // -1 takes every sheet, so 费用 is merged as well.
        document.Param.SheetIndex = -1;
        document.Param.StartRow = 2;
        document.Param.Tables = [new MergeOutputTable
        {
            // Rows stop before 合计, so each file gives two rows and LastRowNum is 6. 表头 reads the
            // fixed cell A1, which is "产品".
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
        // 费用 has no table rule, so it is appended whole under its own header; row 3 is March's
        // 300.
        Assert.Equal(["项目", "金额"], Row(costs, 0));
        Assert.Equal(["房租", "300"], Row(costs, 3));
    }

    [Fact]
    public void AllFilesGoIntoOneSheetUnderTheFirstHeader()
    {
        var files = Months();
        var document = new FileMergeToSheetDocument();
        document.Param.OutputFile = Path.Combine(dir, "out.xlsx");
        document.Param.SheetIndex = 0;
        document.Param.StartRow = 2;

        Assert.True(document.CreateTask(files).Start(_ => true));

        var sheet = Open(document.Param.OutputFile).GetSheetAt(0);
        Assert.Equal(["产品", "数量"], Row(sheet, 0));
        // Only the first file's header is used. Row 6 is February's 合计, 4 × 2 = 8, and March rows
        // still carry their extra 备注 cell.
        Assert.Equal(["合计", "8"], Row(sheet, 6));
        Assert.Equal(["苹果", "9", "新"], Row(sheet, 7));
        Assert.Equal(9, sheet.LastRowNum);
    }

    [Fact]
    public void SourceRowsAreFilledBackIntoTheRowsOfTheirKeyAndUnknownKeysLeftAlone()
    {
        dir = NewFolder();
        var input = SaveSheets(dir, "input.xlsx", new() { ["汇总"] = [["编码", "名称", "数量", "单价"], ["A", "苹果", "", ""], ["B", "梨", "", ""]] });
        string[] files = [SaveSheets(dir, "s1.xlsx", new() { ["S"] = [["编码", "名称", "数量", "单价"], ["B", "梨", 5.0, 2.0]] }), SaveSheets(dir, "s2.xlsx", new() { ["S"] = [["编码", "名称", "数量", "单价"], ["Z", "无", 9.0, 9.0]] })];
        var document = new FileMergeInputDocument();
        document.Param.OutputFile = Path.Combine(dir, "out.xlsx");
        document.Param.InputFile = input;
        document.Param.ConditionColIndex = "A";
        document.Param.StartRow = 2;
        // Columns C to D are filled back for rows whose key in column A matches. The unknown key Z
        // adds no row.
        document.Param.InputRules = [new InputMultiColumnReadRule { StartColIndex = "C", EndColIndex = "D" }];

        Assert.True(document.CreateTask(files).Start(_ => true));

        var sheet = Open(document.Param.OutputFile).GetSheetAt(0);
        Assert.Equal(["A", "苹果", "", ""], Row(sheet, 1));
        Assert.Equal(["B", "梨", "5", "2"], Row(sheet, 2));
        // LastRowNum 2 shows that no row was appended.
        Assert.Equal(2, sheet.LastRowNum);
    }

    [Fact]
    public void UntitledTableColumnsTakeTheSourceTitles()
    {
        var files = Months();
        var document = new FileMergeToSheetDocument();
        document.Param.OutputFile = Path.Combine(dir, "out.xlsx");
        document.Param.StartRow = 2;
        // With no field names set, the headers come from the source header row.
        document.Param.Tables = [new MergeOutputTable { ValueReadDataRules = [new ColumnLocationReadRule { ColIndex = "A" }, new ColumnLocationReadRule { ColIndex = "B" }] }];

        Assert.True(document.CreateTask(files).Start(_ => true));

        var sheet = Open(document.Param.OutputFile).GetSheetAt(0);
        Assert.Equal(["产品", "数量"], Row(sheet, 0));
        Assert.Equal(["苹果", "3"], Row(sheet, 1));
    }

    [Fact]
    public void AnXlsFillBackFileGivesAnXlsxResultForAnXlsxName()
    {
        dir = NewFolder();
        var document = new FileMergeInputDocument();
        document.Param.OutputFile = Path.Combine(dir, "out.xlsx");
        document.Param.InputFile = SaveSheets(dir, "input.xls", new() { ["汇总"] = [["编码", "数量"], ["B", ""]] });
        document.Param.ConditionColIndex = "A";
        document.Param.StartRow = 2;
        document.Param.InputRules = [new InputMultiColumnReadRule { StartColIndex = "B", EndColIndex = "B" }];

        Assert.True(document.CreateTask([Save(dir, "s.xlsx", ["编码", "数量"], ["B", 5.0])]).Start(_ => true));

        var book = Open(document.Param.OutputFile);
        // The output file's extension decides the workbook type, even when the fill-back file is
        // .xls.
        Assert.IsType<NPOI.XSSF.UserModel.XSSFWorkbook>(book);
        Assert.Equal(["B", "5"], Row(book.GetSheet("汇总"), 1));
    }
}
