using CalraZo.Core;
using CalraZo.Core.Rules;
using CalraZo.Core.Rules.Other;
using CalraZo.Core.Rules.QueryRules;
using CalraZo.SpliteFile.Addin;
using NPOI.SS.UserModel;
using Xunit;
using static CalraZo.Tests.TestFiles;

namespace CalraZo.Tests;

public class SplitJobTests
{
    /// <summary>
    /// Shared by the helpers and the tests. Each test sets it before use; it relies on xUnit not
    /// running the tests of one class in parallel.
    /// </summary>
    private static string dir;

    private static string Staff(int sheets = 1)
    {
        dir = NewFolder();
        object[][] rows = [["姓名", "部门", "城市"], ["张三", "财务", "北京"], ["李四", "技术", "上海"], ["王五", "财务", "上海"]];
        // The first sheet is "员工" and the rest are "表1", "表2", …; all hold the same rows.
        return SaveSheets(dir, "staff.xlsx", Enumerable.Range(0, sheets).ToDictionary(s => s == 0 ? "员工" : "表" + s, _ => rows));
    }

    [Theory]
    [InlineData(SplitMode.MultiFileOneSheet)]
    [InlineData(SplitMode.OneFileMultiSheet)]
    public void RowsAreGroupedByTheKeyColumnUnderTheHeader(SplitMode mode)
    {
        var file = Staff();
        var document = new SplitColumnFileDocument();
        document.Param.OutputDir = Path.Combine(dir, "out");
        document.Param.StartRow = 2;
        document.Param.SplitColIndex = "B";
        document.Param.SplitMode = mode;

        Assert.True(document.CreateTask([file]).Start(_ => true));

        // MultiFileOneSheet writes one "source_key" workbook per key. OneFileMultiSheet writes one
        // workbook named after the source, with one sheet per key.
        ISheet Group(string key) => mode == SplitMode.MultiFileOneSheet
            ? Open(Path.Combine(dir, "out", $"staff_{key}.xlsx")).GetSheetAt(0)
            : Open(Path.Combine(dir, "out", "staff.xlsx")).GetSheet(key);
        Assert.Equal(["姓名", "张三", "王五"], Column(Group("财务"), 0));
        Assert.Equal(["姓名", "李四"], Column(Group("技术"), 0));
    }

    [Fact]
    public void WithOutputColumnsOnlyThoseAreWrittenInTheTitleAndContentColours()
    {
        var file = Staff();
        var document = new SplitColumnFileDocument();
        document.Param.OutputDir = Path.Combine(dir, "out");
        document.Param.StartRow = 2;
        // Two key columns give one group per value pair, named with "_" between them: 财务_上海 holds
        // only 王五.
        document.Param.SplitColIndex = "B|C";
        document.Param.ValueReadDataRules = [new SplitOutputColumnRule { ColIndex = "A", FieldName = "姓名" }];
        document.Param.TitleBackgroundColor = System.Drawing.Color.Yellow;
        document.Param.ContentBackgroundColor = System.Drawing.Color.Red;

        Assert.True(document.CreateTask([file]).Start(_ => true));

        var sheet = Open(Path.Combine(dir, "out", "staff.xlsx")).GetSheet("财务_上海");
        Assert.Equal(["姓名", "王五"], Column(sheet, 0));
        // LastCellNum is one past the last index, so 1 means only column A was written.
        Assert.Equal(1, sheet.GetRow(1).LastCellNum);
        // The title colour is yellow (255,255,0) and the content colour is red (255,0,0).
        Assert.Equal([255, 255, 0], ((NPOI.XSSF.UserModel.XSSFColor)sheet.GetRow(0).GetCell(0).CellStyle.FillForegroundColorColor).RGB.Select(b => (int)b));
        Assert.Equal([255, 0, 0], ((NPOI.XSSF.UserModel.XSSFColor)sheet.GetRow(1).GetCell(0).CellStyle.FillForegroundColorColor).RGB.Select(b => (int)b));
    }

    [Fact]
    public void EachTableTakesTheRowsOfItsQueryAndItsColumns()
    {
        var file = Staff();
        var document = new SplitColumnOutputoDcument();
        document.Param.OutputDir = Path.Combine(dir, "out");
        document.Param.StartRow = 2;
        document.Param.Tables =
        [
            new SplitOutputTable { SheetName = "上海", QueryRules = [new TextValueQueryRule { Col = "C", Value = "上海", Condition = QueryRuleTextCondition.Equal }], OutpuColumns = [new SplitOutputColumnRule { ColIndex = "A" }] },
            new SplitOutputTable { SheetName = "北京", QueryRules = [new TextValueQueryRule { Col = "C", Value = "北京", Condition = QueryRuleTextCondition.Equal }], OutpuColumns = [new SplitOutputColumnRule { ColIndex = "B", FieldName = "所属部门" }, new SplitOutputColumnRule { ColIndex = "A" }] },
        ];

        Assert.True(document.CheckParam(_ => { }));
        Assert.True(document.CreateTask([file]).Start(_ => true));

        var book = Open(Path.Combine(dir, "out", "staff.xlsx"));
        Assert.Equal(["姓名", "李四", "王五"], Column(book.GetSheet("上海"), 0));
        Assert.Equal(["所属部门", "财务"], Column(book.GetSheet("北京"), 0));
        Assert.Equal(["姓名", "张三"], Column(book.GetSheet("北京"), 1));
    }

    [Fact]
    public void EachSheetBecomesItsOwnWorkbook()
    {
        var file = Staff(3);
        var document = new SplitSheetFileDocument();
        document.Param.OutputDir = Path.Combine(dir, "out");

        Assert.True(document.CreateTask([file]).Start(_ => true));

        // Sorting the names makes the check independent of directory listing order.
        Assert.Equal(["staff_员工.xlsx", "staff_表1.xlsx", "staff_表2.xlsx"], Directory.GetFiles(Path.Combine(dir, "out")).Select(Path.GetFileName).OrderBy(n => n.Length).ThenBy(n => n));
        Assert.Equal(["姓名", "张三", "李四", "王五"], Column(Open(Path.Combine(dir, "out", "staff_表2.xlsx")).GetSheet("表2"), 0));
    }

    [Fact]
    public void UntitledOutputColumnsTakeTheSourceTitles()
    {
        var file = Staff();
        var document = new SplitColumnFileDocument();
        document.Param.OutputDir = Path.Combine(dir, "out");
        document.Param.StartRow = 2;
        document.Param.SplitColIndex = "B";
        document.Param.ValueReadDataRules = [new SplitOutputColumnRule { ColIndex = "A" }, new SplitOutputColumnRule { ColIndex = "C" }];

        Assert.True(document.CreateTask([file]).Start(_ => true));

        var sheet = Open(Path.Combine(dir, "out", "staff.xlsx")).GetSheet("技术");
        Assert.Equal(["姓名", "李四"], Column(sheet, 0));
        Assert.Equal(["城市", "上海"], Column(sheet, 1));
    }

    /// <summary>
    /// With no OutputDir, both job kinds write next to the source file. A table without query rules
    /// takes every row.
    /// </summary>
    [Fact]
    public void WithoutAnOutputFolderTheSplitsLandBesideTheSource()
    {
        var file = Staff();
        var byKey = new SplitColumnFileDocument();
        byKey.Param.SplitColIndex = "B";
        byKey.Param.SplitMode = SplitMode.MultiFileOneSheet;
        var byTable = new SplitColumnOutputoDcument();
        byTable.Param.SplitMode = SplitMode.MultiFileOneSheet;
        byTable.Param.Tables = [new SplitOutputTable { SheetName = "全部" }];

        Assert.True(byKey.CreateTask([file]).Start(_ => true));
        Assert.True(byTable.CreateTask([file]).Start(_ => true));

        Assert.True(File.Exists(Path.Combine(dir, "staff_财务.xlsx")));
        Assert.True(File.Exists(Path.Combine(dir, "staff_全部.xlsx")));
    }

    [Fact]
    public void ACopiedSheetKeepsItsBlankFirstRowSoItsFormulasStillPointRight()
    {
        dir = NewFolder();
        // The first row is empty and C3 holds =B3*2. Dropping the blank row would shift the data
        // up so B3 no longer points at 3.0; kept, it evaluates to 6.
        var file = Save(dir, "a.xlsx", [], ["x", 3.0], ["y", 3.0, "=B3*2"]);
        var document = new SplitSheetFileDocument();
        document.Param.OutputDir = Path.Combine(dir, "out");

        Assert.True(document.CreateTask([file]).Start(_ => true));

        var book = Open(Path.Combine(dir, "out", "a_S.xlsx"));
        var cell = book.GetSheetAt(0).GetRow(2).GetCell(2);
        Assert.Equal(6, book.GetCreationHelper().CreateFormulaEvaluator().Evaluate(cell).NumberValue);
    }

    [Fact]
    public void MovedRowsTakeTheirFormulasAlongAsExcelCopiesThem()
    {
        dir = NewFolder();
        // Group X takes rows a and c, which land in output rows 2 and 3. The relative C4 follows c
        // to C3, while $C$2 stays fixed.
        var file = Save(dir, "formula.xlsx", ["项目", "组", "数量", "两倍"], ["a", "X", 1.0, "=C2*2+$C$2"], ["b", "Y", 2.0, "=C3*2+$C$2"], ["c", "X", 3.0, "=C4*2+$C$2"]);
        var document = new SplitColumnFileDocument();
        document.Param.OutputDir = Path.Combine(dir, "out");
        document.Param.StartRow = 2;
        document.Param.SplitColIndex = "B";

        Assert.True(document.CreateTask([file]).Start(_ => true));

        var sheet = Open(Path.Combine(dir, "out", "formula.xlsx")).GetSheet("X");
        Assert.Equal(["两倍", "C2*2+$C$2", "C3*2+$C$2"], Column(sheet, 3));
    }

    [Fact]
    public void AnOutputTableTitleColourColoursItsHeader()
    {
        var file = Staff();
        var document = new SplitColumnOutputoDcument();
        document.Param.OutputDir = Path.Combine(dir, "out");
        document.Param.StartRow = 2;
        // The title colour is set per table here, not on the document.
        document.Param.Tables = [new SplitOutputTable { SheetName = "全部", OutpuColumns = [new SplitOutputColumnRule { ColIndex = "A" }], TitleBackgroundColor = System.Drawing.Color.Yellow }];

        Assert.True(document.CreateTask([file]).Start(_ => true));

        var header = Open(Path.Combine(dir, "out", "staff.xlsx")).GetSheet("全部").GetRow(0).GetCell(0);
        Assert.Equal([255, 255, 0], ((NPOI.XSSF.UserModel.XSSFColor)header.CellStyle.FillForegroundColorColor).RGB.Select(b => (int)b));
    }
}
