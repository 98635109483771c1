using CalraZo.Core;
using CalraZo.Core.Providers;
using CalraZo.Core.Rules.ContentReadRules;
using CalraZo.Core.Rules.ReadDataRules;
using CalraZo.DataExtraction.Addin;
using NPOI.SS.UserModel;
using Xunit;
using static CalraZo.Tests.TestFiles;

namespace CalraZo.Tests;

public class RuleTextJobTests
{
    [Fact]
    public void ReadRulesExtractPiecesOfEveryDataRowOfAllFilesIntoOneSheet()
    {
        var dir = NewFolder();
        // The first row "说明" is a header skipped by StartRow 2. Both files hold the same two data
        // rows, so the output has four.
        object[][] texts = [["说明"], ["2024-03-05 张三 电话13812345678 邮箱 zs@example.com 金额:120元"], ["2024-04-01 李四 电话13900001111 邮箱 ls@example.com 金额:8元"]];
        var files = new[] { "a.xlsx", "b.xlsx" }.Select(name => Save(dir, name, texts)).ToArray();
        var document = new RuleTextDocument();
        document.Param.OutputFile = Path.Combine(dir, "out.xlsx");
        document.Param.StartRow = 2;
        document.Param.ReadTexts =
        [
            new ReadTextRule { FieldName = "日期", ColIndex = "A", ContentReadRules = [new DateReadRule()] },
            new ReadTextRule { FieldName = "金额", ColIndex = "A", ContentReadRules = [new RangReadRule { StartValue = "金额:", EndValue = "元", KeepMatchStartText = false, KeepMatchEndText = false }] },
            new ReadTextRule { FieldName = "姓名", ColIndex = "A", ContentReadRules = [new TextRangReadRule { StartLocation = 11, CutLength = 2 }] },
            new ReadTextRule { FieldName = "邮箱", ColIndex = "A", ContentReadRules = [new EmailReadRule(), new ValueReplaceReadRule { OrgText = "@example.com", TargeText = "" }] },
        ];

        Assert.True(document.CheckParam(_ => { }));
        Assert.True(document.CreateTask(files).Start(_ => true));

        var output = FirstSheet(document.Param.OutputFile);
        // Zero-based, so one header plus four data rows.
        Assert.Equal(4, output.LastRowNum);
        Assert.Equal(["日期", "金额", "姓名", "邮箱"], output.GetRow(0).Cells.Select(c => c.StringCellValue));
        Assert.Equal(["2024-03-05", "120", "张三", "zs"], output.GetRow(1).Cells.Select(c => c.StringCellValue));
        Assert.Equal(["2024-04-01", "8", "李四", "ls"], output.GetRow(4).Cells.Select(c => c.StringCellValue));
    }

    /// <summary>
    /// A start past the end yields "" rather than failing. Value "*" returns the whole text.
    /// ArrayReadRule returns the configured value ("B"), not the text's own casing. Rang markers
    /// are kept by default, as "[ab]" shows. CustomRule feeds its match "12-34" to its children,
    /// which take "34".
    /// </summary>
    public static IEnumerable<object[]> ReadRules() =>
    [
        [new IPAddressRule(), "服务器IP是192.168.1.1及", "192.168.1.1"],
        [new MobilePhoneNumberRule(), "电话13888888888或", "13888888888"],
        [new PhoneNumberRule(), "办公室电话是010-12345678或", "010-12345678"],
        [new RegexReadRule { RegexText = @"\d+" }, "abc", ""],
        [new RangReadRule { StartValue = "[", EndValue = "]" }, "x[ab]y", "[ab]"],
        [new RangReadRule { StartValue = "编号", EndMode = MatchContentMode.Digit, KeepMatchStartText = false }, "编号123号", "123"],
        [new TextRangReadRule { StartLocation = 2 }, "abcdef", "cdef"],
        [new TextRangReadRule { StartLocation = 9 }, "abc", ""],
        [new ValueReadRule { Value = "*" }, "abc", "abc"],
        [new ValueReadRule { Value = "b" }, "abc", "b"],
        [new ValueReadRule { Value = "z" }, "abc", ""],
        [new ArrayReadRule { Values = ["B", "x"], Condition = QueryRuleCondition.Contain, IgnoreCase = true }, "abc", "B"],
        [new ArrayReadRule { Values = ["abc", "c"], Condition = QueryRuleCondition.Equal }, "abc", "abc"],
        [new CustomRule { RegexText = @"\d+-\d+", ChildrenRules = [new RegexReadRule { RegexText = @"\d+$" }] }, "no 12-34 x", "34"],
    ];

    [Theory]
    [MemberData(nameof(ReadRules))]
    public void EachReadRuleKindReadsItsPieceOfText(ContentReadRule rule, string text, string expected)
    {
        Assert.Equal(expected, RuleMatchHelper.MatchContent([rule], text));
    }

    [Fact]
    public void AChainFailsOnAnEmptyStepUnlessTheStepAllowsTheCurrentText()
    {
        var digits = new RegexReadRule { RegexText = @"\d+" };
        var letters = new RegexReadRule { RegexText = "[a-z]+" };

        // Digits turn "a12" into "12"; letters then find nothing, and the empty step empties the
        // whole chain.
        Assert.Equal("", RuleMatchHelper.MatchContent([digits, letters], "a12"));
        letters.MatchRule = MatchRuleLogic.AllowCurrent;
        Assert.Equal("12", RuleMatchHelper.MatchContent([digits, letters], "a12"));
    }

    [Fact]
    public void AFormulaCellIsReadAsItsResult()
    {
        var dir = NewFolder();
        // The formula evaluates to "孙八 13800005678" (13800000000 + 5678), and only that result
        // holds a phone number.
        var file = Save(dir, "a.xlsx", ["=\"孙八 \"&(13800000000+5678)"]);
        var document = new RuleTextDocument();
        document.Param.OutputFile = Path.Combine(dir, "out.xlsx");
        // There is no header here, so reading starts at the first row.
        document.Param.StartRow = 1;
        document.Param.ReadTexts = [new ReadTextRule { FieldName = "手机", ColIndex = "A", ContentReadRules = [new MobilePhoneNumberRule()] }];

        Assert.True(document.CreateTask([file]).Start(_ => true));

        Assert.Equal("13800005678", FirstSheet(document.Param.OutputFile).GetRow(1).GetCell(0).StringCellValue);
    }
}
