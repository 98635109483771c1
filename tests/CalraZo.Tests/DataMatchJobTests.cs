using CalraZo.Core.Rules.ContentMatchRules;
using CalraZo.DataExtraction.Addin;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace CalraZo.Tests;

public class DataMatchJobTests
{
    private static string Save(string dir, string name, params object[][] rows)
    {
        var book = new XSSFWorkbook();
        var sheet = book.CreateSheet("S");
        for (int r = 0; r < rows.Length; r++)
        {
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

    [Fact]
    public void SourceRowsGetTheColumnsOfTheirLookupRowOrEmptyOnes()
    {
        var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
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

        using var result = File.OpenRead(document.Param.OutputFile);
        var sheet = WorkbookFactory.Create(result).GetSheet("匹配");
        string[] Row(int r) => Enumerable.Range(0, 4).Select(c => sheet.GetRow(r).GetCell(c)?.ToString() ?? "").ToArray();
        Assert.Equal(["编码", "数量", "名称", "单价"], Row(0));
        Assert.Equal(["B2", "4", "香蕉", "2"], Row(1));
        Assert.Equal(["A1", "1", "苹果", "3.5"], Row(2));
        Assert.Equal(["Z9", "7", "", ""], Row(3));
    }
}
