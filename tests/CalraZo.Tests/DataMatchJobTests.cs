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
        var lookup = Save(dir, "lookup.xlsx", ["编码", "名称", "单价"], ["A1", "苹果", 3.5], ["B2", "香蕉", 2.0]);
        string[] files = [Save(dir, "s1.xlsx", ["编码", "数量"], ["B2", 4.0]), Save(dir, "s2.xlsx", ["编码", "数量"], ["A1", 1.0], ["Z9", 7.0])];
        var document = new DataMatchDocument();
        document.Param.InputFile = lookup;
        document.Param.OutputFile = Path.Combine(dir, "out.xlsx");
        document.Param.OutputRules =
        [
            new TableMatchOutputRule
            {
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
        Assert.Equal(["B2", "4", "香蕉", "2"], Row(1));
        Assert.Equal(["A1", "1", "苹果", "3.5"], Row(2));
        Assert.Equal(["Z9", "7", "", ""], Row(3));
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

        Assert.True(document.CreateTask([Save(dir, "s.xlsx", ["编码"], ["=\"A\"&\"1\""])]).Start(_ => true));

        var row = Open(document.Param.OutputFile).GetSheet("匹配").GetRow(1);
        Assert.Equal(["A1", "苹果"], row.Cells.Select(c => c.ToString()));
    }
}
