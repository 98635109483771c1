using CalraZo.Core;
using CalraZo.Core.Rules;
using CalraZo.Core.Rules.DataExtractRules;
using CalraZo.DataExtraction.Addin;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;
using static CalraZo.Tests.TestFiles;

namespace CalraZo.Tests;

public class DataExtractJobTests
{
    /// <summary>A small ledger: title in A1, header in row 2, 收入 rows and a 合计 row.</summary>
    private static IWorkbook Ledger(string region, double income1, double income2)
    {
        // The layout is title in row 1, header in row 2, two income rows, then a total row holding
        // their sum.
        var book = new XSSFWorkbook();
        var sheet = book.CreateSheet(region);
        string[][] rows = [["项目表-" + region], ["项目", "金额"], ["收入一", ""], ["收入二", ""], ["合计", ""]];
        for (int i = 0; i < rows.Length; i++)
        {
            var row = sheet.CreateRow(i);
            for (int c = 0; c < rows[i].Length; c++) row.CreateCell(c).SetCellValue(rows[i][c]);
        }
        sheet.GetRow(2).GetCell(1).SetCellValue(income1);
        sheet.GetRow(3).GetCell(1).SetCellValue(income2);
        sheet.GetRow(4).GetCell(1).SetCellValue(income1 + income2);
        return book;
    }

    [Fact]
    public void EachWorkbookGivesOneRowWithEveryRulesValue()
    {
        var dir = NewFolder();
        // Splitting each file name on "_" gives the region at index 1, such as "华东".
        string[] files = [Save(Ledger("华东", 100, 23.456), dir, "2024_华东.xlsx"), Save(Ledger("华南", 5, 5), dir, "2024_华南.xlsx"), Save(Ledger("西北", 0, 1), dir, "2024_西北.xlsx")];
        var document = new DataExractDocument();
        document.Param.OutputFile = Path.Combine(dir, "out.xlsx");
        // Column order in the output follows the order of this rule list.
        document.Param.ValueReadDataRules =
        [
            new OrderColumnRule { FieldName = "序号", SequenceMode = SequenceMode.Chinese },
            new TextValueRule { FieldName = "标题", ColIndex = "A", Row = 1, ReplaceOrgStr = "项目表-", ReplaceTargetStr = "" },
            new DigitValueRule { FieldName = "合计万元", ColIndex = "B", RowKeyword = "合计", IsObscure = false, Factor = 0.01, Precision = 3 },
            new MultiValueDataRule { FieldName = "收入和", Precision = 1, Values = [new DigitValueExtRule { ColIndex = "B", RowKeyword = "收入一" }, new DigitValueExtRule { ColIndex = "B", RowKeyword = "收入二" }] },
            new FileNameConstantRule { FieldName = "地区", FileNameSplitChar = "_", ValueSplitIndex = 1 },
            new SheetNameConstantRule { FieldName = "表名" },
            new FormulaDataRule { FieldName = "公式", Formula = "1+2" },
        ];

        Assert.True(document.CheckParam(_ => { }));
        Assert.True(document.CreateTask(files).Start(_ => true));

        var sheet = FirstSheet(document.Param.OutputFile);
        Assert.Equal(["序号", "标题", "合计万元", "收入和", "地区", "表名", "公式"], sheet.GetRow(0).Cells.Select(c => c.StringCellValue));
        var first = sheet.GetRow(1);
        Assert.Equal(["一", "华东"], new[] { first.GetCell(0).StringCellValue, first.GetCell(1).StringCellValue });
        // The 合计 row holds 100 + 23.456 = 123.456. Times Factor 0.01 that is 1.23456, which rounds
        // to 1.235 with Precision 3.
        Assert.Equal(1.235, first.GetCell(2).NumericCellValue);
        // 收入一 plus 收入二 is 100 + 23.456 = 123.456, which rounds to 123.5 with Precision 1.
        Assert.Equal(123.5, first.GetCell(3).NumericCellValue);
        Assert.Equal(["华东", "华东"], new[] { first.GetCell(4).StringCellValue, first.GetCell(5).StringCellValue });
        Assert.Equal("1+2", first.GetCell(6).CellFormula);
        // The third file gets the Chinese sequence number 三, and the region comes from both the
        // title and the file name.
        Assert.Equal(["三", "西北", "西北"], new[] { sheet.GetRow(3).GetCell(0).StringCellValue, sheet.GetRow(3).GetCell(1).StringCellValue, sheet.GetRow(3).GetCell(4).StringCellValue });
        Assert.Equal(3, sheet.LastRowNum);
    }

    /// <summary>
    /// Fuzzy "收入" matches both income rows: accumulating gives 123.456, shown as 123.46, while
    /// taking only the first match gives 100. Exact "收入" matches no row, so the result is null.
    /// Accumulating with no keyword from row 3 also takes the total row: 100 + 23.456 + 123.456 =
    /// 246.912, shown as 246.91.
    /// </summary>
    [Theory]
    [InlineData("收入", true, true, 123.46)]
    [InlineData("收入", true, false, 100.0)]
    [InlineData("收入", false, true, null)]
    [InlineData("收入二", false, false, 23.46)]
    [InlineData("", false, true, 246.91)]
    public void KeywordRowsAreFoundExactlyOrFuzzilyAndSummedWhenAccumulating(string keyword, bool fuzzy, bool accumulate, double? expected)
    {
        // StartRow 3 skips the title and header rows.
        var rule = new DigitValueRule { ColIndex = "B", StartRow = 3, RowKeyword = keyword, IsObscure = fuzzy, AllowForValue = accumulate };

        Assert.Equal(expected, (double?)rule.Provider.ExtractValue(Ledger("华东", 100, 23.456)));
    }

    [Fact]
    public void ConstantsAndSequencesFollowTheirSettings()
    {
        // Both settings take alternatives split by '|'. "A-B_C副本(1)" loses 副本 and (1), then splits
        // on '-' and '_' into A, B and C, and index 1 gives B.
        Assert.Equal("B", new FileNameConstantRule { FileNameReplaceText = "副本|(1)", FileNameSplitChar = "-|_", ValueSplitIndex = 1 }.GetValue("A-B_C副本(1)"));
        // With no split character set, the whole cleaned name is returned even though index 3 is
        // set.
        Assert.Equal("A-B_C", new FileNameConstantRule { FileNameReplaceText = "副本", ValueSplitIndex = 3 }.GetValue("A-B_C副本"));
        // Letter numbering runs Z = 26, AA = 27, AB = 28.
        Assert.Equal(["AB", "第十二", "xiv", "XIV", "27"], new[] { (SequenceMode.Letter, 28), (SequenceMode.Ordinal, 12), (SequenceMode.RomanLower, 14), (SequenceMode.RomanCapital, 14), (SequenceMode.Digit, 27) }
            .Select(x => new OrderColumnRule { SequenceMode = x.Item1 }.GetSequence(x.Item2)));
    }
}
