using CalraZo.Core;
using CalraZo.Core.Rules.ContentMatchRules;
using CalraZo.DataExtraction.Addin;
using NPOI.SS.UserModel;
using Xunit;
using static CalraZo.Tests.TestFiles;

namespace CalraZo.Tests;

public class DataMatchJobTests
{
    [Fact]
    public void SourceRowsGetTheColumnsOfTheirLookupRowOrEmptyOnes()
    {
        var dir = NewFolder();
        // Lookup rows start at row 2 and are keyed by column A.
        var lookup = Save(dir, "lookup.xlsx", ["编码", "名称", "单价"], ["A1", "苹果", 3.5], ["B2", "香蕉", 2.0]);
        // The key Z9 has no lookup row.
        string[] files = [Save(dir, "s1.xlsx", ["编码", "数量"], ["B2", 4.0]), Save(dir, "s2.xlsx", ["编码", "数量"], ["A1", 1.0], ["Z9", 7.0])];
        var document = new DataMatchDocument();
        document.Param.InputFile = lookup;
        document.Param.OutputFile = Path.Combine(dir, "out.xlsx");
        document.Param.OutputRules =
        [
            new TableMatchOutputRule
            {
                // Org columns read from the source row, and Match columns read from the matched
                // lookup row; both keys are in column A, below a one-row header.
                SheetName = "匹配", OrgStartRow = 2, OrgColIndex = "A", TargetStartRow = 2, TargetColIndex = "A",
                OutputColumns =
                [
                    new OuputOrgColumnRule { FieldName = "编码", ColIndex = "A" }, new OuputOrgColumnRule { FieldName = "数量", ColIndex = "B" },
                    new MatchOuputColumnRule { FieldName = "名称", ColIndex = "B" }, new MatchOuputColumnRule { FieldName = "单价", ColIndex = "C" },
                ]
            }
        ];

        Assert.True(document.CheckParam(_ => { }));
        Assert.True(document.CreateTask(files).Start(_ => true));

        var sheet = Open(document.Param.OutputFile).GetSheet("匹配");
        string[] Row(int r) => Enumerable.Range(0, 4).Select(c => sheet.GetRow(r).GetCell(c)?.ToString() ?? "").ToArray();
        Assert.Equal(["编码", "数量", "名称", "单价"], Row(0));
        // Rows follow file order, s1 before s2. Numeric cells read back through ToString, as "4"
        // and "2".
        Assert.Equal(["B2", "4", "香蕉", "2"], Row(1));
        Assert.Equal(["A1", "1", "苹果", "3.5"], Row(2));
        // An unmatched key keeps its source columns and leaves the lookup columns empty.
        Assert.Equal(["Z9", "7", "", ""], Row(3));
    }

    [Fact]
    public void UntitledColumnsTakeTheirOwnSheetsTitleAndKeepTheirOwnValues()
    {
        var dir = NewFolder();
        var document = new DataMatchDocument();
        document.Param.InputFile = Save(dir, "lookup.xlsx", ["编码", "名称", "单价"], ["B2", "香蕉", 2.0]);
        document.Param.OutputFile = Path.Combine(dir, "out.xlsx");
        document.Param.OutputRules = [new TableMatchOutputRule
        {
            // The untitled source column takes 数量 from the source header, and the untitled lookup
            // column takes 名称 from the lookup header.
            SheetName = "匹配", OrgStartRow = 2, TargetStartRow = 2,
            OutputColumns = [new OuputOrgColumnRule { FieldName = "编码", ColIndex = "A" }, new OuputOrgColumnRule { ColIndex = "B" }, new MatchOuputColumnRule { ColIndex = "B" }]
        }];

        Assert.True(document.CreateTask([Save(dir, "s.xlsx", ["编码", "数量"], ["B2", 4.0])]).Start(_ => true));

        var sheet = Open(document.Param.OutputFile).GetSheet("匹配");
        Assert.Equal([["编码", "数量", "名称"], ["B2", "4", "香蕉"]], Enumerable.Range(0, 2).Select(r => sheet.GetRow(r).Cells.Select(c => c.ToString())));
    }

    [Fact]
    public void AFormulaKeyIsMatchedAndWrittenByItsResult()
    {
        var dir = NewFolder();
        var lookup = Save(dir, "lookup.xlsx", ["编码", "名称"], ["A1", "苹果"]);
        var document = new DataMatchDocument();
        document.Param.InputFile = lookup;
        document.Param.OutputFile = Path.Combine(dir, "out.xlsx");
        document.Param.OutputRules = [new TableMatchOutputRule
        {
            SheetName = "匹配", OrgStartRow = 2, TargetStartRow = 2,
            OutputColumns = [new OuputOrgColumnRule { FieldName = "编码", ColIndex = "A" }, new MatchOuputColumnRule { FieldName = "名称", ColIndex = "B" }]
        }];

        // The key cell holds a formula. It must be matched and written as its computed value "A1",
        // not as formula text.
        Assert.True(document.CreateTask([Save(dir, "s.xlsx", ["编码"], ["=\"A\"&\"1\""])]).Start(_ => true));

        var row = Open(document.Param.OutputFile).GetSheet("匹配").GetRow(1);
        Assert.Equal(["A1", "苹果"], row.Cells.Select(c => c.ToString()));
    }

    /// <summary>Matches keys A1 and Z9 against a lookup of A1 with price 4.2 and writes one rule with the given price column.</summary>
    private static ISheet MatchPrices(MatchOuputColumnRule price, System.Drawing.Color? titleColour = null)
    {
        var dir = NewFolder();
        var document = new DataMatchDocument();
        // The price is stored as text, so a Number column must convert it.
        document.Param.InputFile = Save(dir, "lookup.xlsx", ["编码", "单价"], ["A1", "4.2"]);
        document.Param.OutputFile = Path.Combine(dir, "out.xlsx");
        price.FieldName = "单价";
        price.ColIndex = "B";
        document.Param.OutputRules = [new TableMatchOutputRule { SheetName = "匹配", OrgStartRow = 2, TargetStartRow = 2, OutputColumns = [price], TitleBackgroundColor = titleColour }];

        // Row 1 of the output is A1, which matches; row 2 is Z9, which has none.
        Assert.True(document.CreateTask([Save(dir, "s.xlsx", ["编码"], ["A1"], ["Z9"])]).Start(_ => true));
        return Open(document.Param.OutputFile).GetSheet("匹配");
    }

    [Fact]
    public void ANumberColumnWritesNumbers()
    {
        var cell = MatchPrices(new MatchOuputColumnRule { ColumnField = ColumnFieldType.Number }).GetRow(1).GetCell(0);
        Assert.Equal((CellType.Numeric, 4.2), (cell.CellType, cell.NumericCellValue));
    }

    [Fact]
    public void AColumnTakesItsAlignment()
    {
        Assert.Equal(HorizontalAlignment.Right, MatchPrices(new MatchOuputColumnRule { HAlignment = CalraZo.Base.HAlignment.Right }).GetRow(1).GetCell(0).CellStyle.Alignment);
    }

    [Fact]
    public void AnUnmatchedKeyGetsTheColumnDefault()
    {
        Assert.Equal("未找到", MatchPrices(new MatchOuputColumnRule { DefaultValue = "未找到" }).GetRow(2).GetCell(0).StringCellValue);
    }

    [Fact]
    public void TheRuleTitleColourColoursItsHeader()
    {
        var header = MatchPrices(new MatchOuputColumnRule(), System.Drawing.Color.Yellow).GetRow(0).GetCell(0);
        // Yellow is RGB 255, 255, 0. The bytes are widened to int so the comparison reads clearly.
        Assert.Equal([255, 255, 0], ((NPOI.XSSF.UserModel.XSSFColor)header.CellStyle.FillForegroundColorColor).RGB.Select(b => (int)b));
    }
}
