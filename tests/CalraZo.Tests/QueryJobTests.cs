using CalraZo.Core;
using CalraZo.Core.Providers;
using CalraZo.Core.Rules.QueryRules;
using CalraZo.QueryReplace.Addin;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;
using static CalraZo.Tests.TestFiles;

namespace CalraZo.Tests;

public class QueryJobTests
{
    /// <summary>
    /// Builds a workbook with one sheet "订单" whose first row is the header.
    /// </summary>
    private static string Orders(string dir, string name, params object[][] rows) =>
        SaveSheets(dir, name, new Dictionary<string, object[][]> { ["订单"] = [["客户", "城市", "金额", "日期"], .. rows] });

    /// <summary>
    /// a.xlsx has 甲 上海 500, 乙 北京 1500, 丙 广州 20. b.xlsx has 丁 深圳 30, 戊 上海 5.
    /// </summary>
    private static string[] Files(string dir) =>
    [
        Orders(dir, "a.xlsx", ["甲", "上海", 500.0, new DateTime(2024, 1, 5)], ["乙", "北京", 1500.0, new DateTime(2024, 2, 1)], ["丙", "广州", 20.0, new DateTime(2024, 3, 1)]),
        Orders(dir, "b.xlsx", ["丁", "深圳", 30.0, new DateTime(2024, 4, 1)], ["戊", "上海", 5.0, new DateTime(2024, 5, 1)]),
    ];

    /// <summary>
    /// Matches when column B equals the city, or when column C exceeds 1000. For 上海 that is 甲 and 戊
    /// by city and 乙 by amount.
    /// </summary>
    private static List<ContentQueryRule> CityOrAmount(string city) =>
    [
        new TextValueQueryRule { Col = "B", Value = city, Condition = QueryRuleTextCondition.Equal },
        new NumberContentQueryRule { Col = "C", Value = 1000, Condition = QueryRuleValueCondition.GreaterThan, RuleLogic = QueryRuleLogic.Or },
    ];

    [Fact]
    public void SearchCopiesExactlyTheMatchingRowsWithHeaderAndFileNameRows()
    {
        var dir = NewFolder();
        var document = new ContentQueryDocument();
        document.Param.OutputFile = Path.Combine(dir, "out.xlsx");
        document.Param.StartRow = 2;
        document.Param.ResultMode = ResultOutputMode.OneFileOneSheet;
        document.Param.HeadCopyMode = TableHeadCopyMode.CopyFirstHead;
        document.Param.IsFileNameRow = true;
        document.Param.QueryRules = CityOrAmount("上海");

        Assert.True(document.CheckParam(_ => { }));
        Assert.True(document.CreateTask(Files(dir)).Start(_ => true));

        var sheet = FirstSheet(document.Param.OutputFile);
        // Each file's block starts with a name row of file name plus sheet name in brackets. With
        // CopyFirstHead the header appears only under the first file, so b's block goes straight
        // to 戊.
        Assert.Equal(["a[订单]", "客户", "甲", "乙", "b[订单]", "戊"], Column(sheet, 0));
        // Row 2 is 甲. Only the cell that satisfied a rule (the city) is filled; the other cells of
        // the row are not.
        Assert.Equal(FillPattern.SolidForeground, sheet.GetRow(2).GetCell(1).CellStyle.FillPattern);
        Assert.NotEqual(FillPattern.SolidForeground, sheet.GetRow(2).GetCell(0).CellStyle.FillPattern);
    }

    [Theory]
    [InlineData("上海", new[] { "客户", "丙" }, new[] { "客户", "丁" })]
    [InlineData("无此城", new[] { "客户", "甲", "丙" }, new[] { "客户", "丁", "戊" })]
    public void DeleteRemovesExactlyTheMatchingRowsAndKeepsTheRestInOrder(string city, string[] leftA, string[] leftB)
    {
        var dir = NewFolder();
        var document = new DataDeleteDcument();
        document.Param.OutputDir = Path.Combine(dir, "out");
        document.Param.StartRow = 2;
        document.Param.QueryRules = CityOrAmount(city);

        Assert.True(document.CreateTask(Files(dir)).Start(_ => true));

        Assert.Equal(leftA, Column(FirstSheet(Path.Combine(dir, "out", "a.xlsx")), 0));
        Assert.Equal(leftB, Column(FirstSheet(Path.Combine(dir, "out", "b.xlsx")), 0));
    }

    /// <summary>
    /// Builds a detached row. Doubles and dates keep their cell types; every other value must be a
    /// string, or the cast throws.
    /// </summary>
    private static IRow Row(params object[] values)
    {
        var row = new XSSFWorkbook().CreateSheet().CreateRow(0);
        for (int c = 0; c < values.Length; c++)
        {
            if (values[c] is double d) row.CreateCell(c).SetCellValue(d);
            else if (values[c] is DateTime t) row.CreateCell(c).SetCellValue(t);
            else row.CreateCell(c).SetCellValue((string)values[c]);
        }
        return row;
    }

    /// <summary>
    /// Checked against the row abc | 上海 | 12.5 | 2024-03-05 | 第三期 built below. A rule without Col
    /// matches any cell. YYYYMM compares only year and month, so March 31 matches March 5. A child
    /// rule joins its parent's result by its own RuleLogic.
    /// </summary>
    public static IEnumerable<object[]> QueryRules() =>
    [
        [new TextValueQueryRule { Value = "海", Condition = QueryRuleTextCondition.Contain }, true],
        [new TextValueQueryRule { Col = "A", Value = "上海", Condition = QueryRuleTextCondition.Equal }, false],
        [new TextValueQueryRule { Col = "A", Value = "ABC", Condition = QueryRuleTextCondition.NotEqual, IgnoreCase = true }, false],
        [new TextValueQueryRule { Col = "B", Value = "海", Condition = QueryRuleTextCondition.NotContain }, false],
        [new NumberContentQueryRule { Col = "C", Value = 12.5, Condition = QueryRuleValueCondition.GreaterThanEqual }, true],
        [new NumberContentQueryRule { Col = "C", Value = 12.5, Condition = QueryRuleValueCondition.LessThan }, false],
        [new DateContentQueryRule { Col = "D", Value = new DateTime(2024, 3, 31), DateFormat = DateTimeMode.YYYYMM }, true],
        [new DateContentQueryRule { Col = "D", Value = new DateTime(2024, 3, 31), DateFormat = DateTimeMode.YYYYMMDD }, false],
        [new ArrayValueQueryRule { Col = "B", Values = ["北京", "上海"], Condition = QueryRuleTextCondition.Equal }, true],
        [new ArrayValueQueryRule { Col = "A", Values = ["B"], Condition = QueryRuleTextCondition.NotContain, IgnoreCase = true }, false],
        [new RegexQueryRule { Col = "A", RegexText = "^[a-z]+$" }, true],
        [new ChineseNumberQueryRule { Col = "E" }, true],
        [new ChineseNumberQueryRule { Col = "A" }, false],
        [new TextValueQueryRule { Value = "海", Condition = QueryRuleTextCondition.Contain, ChildRules = [new TextValueQueryRule { Value = "北", RuleLogic = QueryRuleLogic.And }] }, false],
        [new TextValueQueryRule { Value = "无", Condition = QueryRuleTextCondition.Contain, ChildRules = [new TextValueQueryRule { Value = "上", RuleLogic = QueryRuleLogic.Or }] }, true],
    ];

    [Theory]
    [MemberData(nameof(QueryRules))]
    public void EachQueryRuleKindTestsTheCellsOfItsColumn(ContentQueryRule rule, bool matches)
    {
        // Columns A–E carry text, text, number, date and a Chinese-number phrase, one per rule
        // kind.
        Assert.Equal(matches, RuleMatchHelper.MatchContent([rule], Row("abc", "上海", 12.5, new DateTime(2024, 3, 5), "第三期")));
    }

    [Fact]
    public void RulesCombineInOrderByTheirLogic()
    {
        var row = Row("abc", "上海");
        ContentQueryRule Yes(QueryRuleLogic logic) => new TextValueQueryRule { Col = "B", Value = "上海", Condition = QueryRuleTextCondition.Equal, RuleLogic = logic };
        ContentQueryRule No(QueryRuleLogic logic) => new TextValueQueryRule { Col = "B", Value = "北京", Condition = QueryRuleTextCondition.Equal, RuleLogic = logic };

        // Rules are folded left to right, each joining the running result by its own logic. Yes Or
        // then And No gives false; No And then Or Yes gives true.
        Assert.False(RuleMatchHelper.MatchContent([Yes(QueryRuleLogic.Or), No(QueryRuleLogic.And)], row));
        Assert.True(RuleMatchHelper.MatchContent([No(QueryRuleLogic.And), Yes(QueryRuleLogic.Or)], row));
        // An empty rule list matches nothing.
        Assert.False(RuleMatchHelper.MatchContent([], row));
    }
}
