using CalraZo.Core;
using CalraZo.Core.Providers;
using CalraZo.Core.Rules.ContentReplaceRules;
using CalraZo.Core.Rules.QueryRules;
using CalraZo.QueryReplace.Addin;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.Drawing;
using Xunit;
using static CalraZo.Tests.TestFiles;

namespace CalraZo.Tests;

public class ReplaceJobTests
{
    [Fact]
    public void SimpleRulesReplaceExactlyTheCellsThatHoldTheirText()
    {
        var dir = NewFolder();
        // a.xlsx row 0: 北京, 北京市, 100. Row 1: N/A, 南京, 2024-01-05. b.xlsx checks that every input
        // file is processed.
        string[] files = [Save(dir, "a.xlsx", ["北京", "北京市", 100.0], ["N/A", "南京", new DateTime(2024, 1, 5)]), Save(dir, "b.xlsx", ["x", "北京"])];
        var document = new SimpleReplaceDocument();
        document.Param.OutputDir = Path.Combine(dir, "out");
        document.Param.SheetIndex = -1;
        document.Param.TextReplaceRules =
        [
            new TextToTextReplaceRule { OrgText = "北京", Target = "上海", BackgroundColor = Color.Yellow },
            new TextToTextReplaceRule { OrgText = "n/a", Target = "无", IgnoreCase = true },
            new TextToNumberReplaceRule { OrgText = 100, Target = 200 },
            new TextToDateReplaceRule { OrgText = new DateTime(2024, 1, 5), Target = new DateTime(2025, 2, 6), OrgDateFormat = DateTimeMode.YYYYMMDD, TargetDateFormat = DateTimeMode.YYYYMMDD },
        ];

        Assert.True(document.CreateTask(files).Start(_ => true));

        var a = FirstSheet(Path.Combine(dir, "out", "a.xlsx"));
        // The number cell 100 becomes 200 and reads back as "200".
        Assert.Equal(["上海", "上海市", "200"], a.GetRow(0).Cells.Select(c => c.ToString()));
        Assert.Equal(["无", "南京"], a.GetRow(1).Cells.Take(2).Select(c => c.ToString()));
        Assert.Equal(new DateTime(2025, 2, 6), a.GetRow(1).GetCell(2).DateCellValue);
        // Only the rule with a BackgroundColor fills the cells it changed. The number cell,
        // changed by a rule without a colour, stays unfilled.
        Assert.Equal(FillPattern.SolidForeground, a.GetRow(0).GetCell(0).CellStyle.FillPattern);
        Assert.NotEqual(FillPattern.SolidForeground, a.GetRow(0).GetCell(2).CellStyle.FillPattern);
        Assert.Equal(["x", "上海"], FirstSheet(Path.Combine(dir, "out", "b.xlsx")).GetRow(0).Cells.Select(c => c.ToString()));
    }

    /// <summary>
    /// Without FuzzyMatching only a whole-cell match is replaced. With it, the matching part is
    /// replaced inside the text. Case is ignored only when IgnoreCase is set.
    /// </summary>
    [Theory]
    [InlineData("北京", "北京", false, false, "上海")]
    [InlineData("北京市", "北京", false, false, "北京市")]
    [InlineData("北京市", "北京", true, false, "上海市")]
    [InlineData("ABC", "abc", false, false, "ABC")]
    [InlineData("xABCx", "abc", true, true, "x上海x")]
    public void TextIsReplacedWholeOrInPartAndCaseIsIgnoredOnlyWhenAsked(string text, string find, bool fuzzy, bool ignoreCase, string expected)
    {
        var row = new XSSFWorkbook().CreateSheet().CreateRow(0);
        row.CreateCell(0).SetCellValue(text);

        RuleMatchHelper.ReplaceContent([new TextToTextReplaceRule { OrgText = find, Target = "上海", FuzzyMatching = fuzzy, IgnoreCase = ignoreCase }], row, row.GetCell(0));

        Assert.Equal(expected, row.GetCell(0).StringCellValue);
    }

    [Fact]
    public void ConditionalRulesChangeOnlyTheMatchingRowsAndKeepNotes()
    {
        var dir = NewFolder();
        // Rows: 上海 旧 100, 北京 旧 50, 上海 "" 20. Only the 上海 rows match rule A.
        string[] files = [Save(dir, "a.xlsx", ["城市", "状态", "金额"], ["上海", "旧", 100.0], ["北京", "旧", 50.0], ["上海", "", 20.0])];
        var document = new ComplexReplaceDocument();
        document.Param.OutputDir = Path.Combine(dir, "out");
        document.Param.ConditionReplaceRules =
        [
            new ConditionReplaceRule
            {
                QueryRules = [new TextValueQueryRule { Col = "A", Value = "上海", Condition = QueryRuleTextCondition.Equal }],
                Target =
                [
                    new ExactStringColReplaceRule { Col = "B", Target = "已调整", IsAnnotations = true },
                    new ExactNumberChangeColReplaceRule { Col = "C", OrgCol = "C", ChangeMode = NumberChangeMode.Percent, Target = 10, IsAnnotations = false },
                    new ExactDateColReplaceRule { Col = "D", Target = new DateTime(2025, 2, 6) },
                ]
            }
        ];

        Assert.True(document.CreateTask(files).Start(_ => true));

        var sheet = FirstSheet(Path.Combine(dir, "out", "a.xlsx"));
        // Only the first three cells are compared; the date rule writes a fourth column D that the
        // source lacks.
        string[] Row(int r) => sheet.GetRow(r).Cells.Take(3).Select(c => c.ToString()).ToArray();
        Assert.Equal(["上海", "已调整", "110"], Row(1));
        Assert.Equal(["北京", "旧", "50"], Row(2));
        Assert.Equal(["上海", "已调整", "22"], Row(3));
        Assert.Equal("原始内容：旧", sheet.GetRow(1).GetCell(1).CellComment.String.String);
        Assert.Null(sheet.GetRow(3).GetCell(1).CellComment);
    }

    [Theory]
    [InlineData(NumberChangeMode.Percent, 10.0, 220.0)]
    [InlineData(NumberChangeMode.NubmerValue, 10.0, 210.0)]
    public void NumbersChangeByAPercentOrByAValue(NumberChangeMode mode, double change, double expected)
    {
        var row = new XSSFWorkbook().CreateSheet().CreateRow(0);
        row.CreateCell(0).SetCellValue(200);

        // Reads column A and writes column B. 200 grows by 10% to 220, or by the value 10 to 210.
        new ExactNumberChangeColReplaceRule { Col = "B", OrgCol = "A", ChangeMode = mode, Target = change }.Provider.ReplaceContent(row, null);

        Assert.Equal(expected, row.GetCell(1).NumericCellValue);
    }
}
