using CalraZo.DataValidate.Addin;
using NPOI.SS.UserModel;
using Xunit;
using static CalraZo.Tests.TestFiles;

namespace CalraZo.Tests;

public class CompareJobTests
{
    [Fact]
    public void DifferingCellsAreMarkedAnnotatedAndListedAndUnpairedTargetsReported()
    {
        var dir = NewFolder();
        // In a.xlsx, B1 changes from 10 to 12, A2 from 备注 to 备注改, and B2 from 旧 to empty. b.xlsx
        // is unchanged, and c.xlsx has no original.
        string[] originals = [Save(Path.Combine(dir, "orig"), "a.xlsx", ["名称", 10.0], ["备注", "旧"]), Save(Path.Combine(dir, "orig"), "b.xlsx", ["x", 1.0])];
        string[] targets = [Save(Path.Combine(dir, "new"), "a.xlsx", ["名称", 12.0], ["备注改", null]), Save(Path.Combine(dir, "new"), "b.xlsx", ["x", 1.0]), Save(Path.Combine(dir, "new"), "c.xlsx", ["y"])];
        var document = new FileCompareDocument();
        document.Param.OutputDir = Path.Combine(dir, "out");
        document.Param.DestFiles = [.. originals];

        Assert.True(document.CheckParam(_ => { }));
        Assert.True(document.CreateTask(targets).Start(_ => true));

        var list = FirstSheet(Path.Combine(dir, "out", "比较结果.xlsx"));
        string[] Row(int r) => Enumerable.Range(0, 6).Select(c => list.GetRow(r).GetCell(c)?.ToString() ?? "").ToArray();
        // LastRowNum is 0-based: one header row plus four result rows.
        Assert.Equal(4, list.LastRowNum);
        Assert.Equal(["a.xlsx", "S", "B1", "10", "12", ""], Row(1));
        Assert.Equal(["a.xlsx", "S", "A2", "备注", "备注改", ""], Row(2));
        // A cell that is emptied in the target still counts as a difference, with an empty new
        // value.
        Assert.Equal(["a.xlsx", "S", "B2", "旧", "", ""], Row(3));
        Assert.Equal(["c.xlsx", "", "", "", "", "未找到同名的原始文件"], Row(4));
        var marked = FirstSheet(Path.Combine(dir, "out", "a.xlsx"));
        // Only differing cells get a solid fill; unchanged A1 keeps its pattern.
        Assert.Equal(FillPattern.SolidForeground, marked.GetRow(0).GetCell(1).CellStyle.FillPattern);
        Assert.Equal("原始内容：旧", marked.GetRow(1).GetCell(1).CellComment.String.String);
        Assert.NotEqual(FillPattern.SolidForeground, marked.GetRow(0).GetCell(0).CellStyle.FillPattern);
        // An identical file is still written to the output folder but carries no notes.
        Assert.Null(FirstSheet(Path.Combine(dir, "out", "b.xlsx")).GetRow(0).GetCell(1).CellComment);
    }

    [Fact]
    public void EachNoteSitsAtItsOwnCellSoA1AndB2BothGetOne()
    {
        var dir = NewFolder();
        var document = new FileCompareDocument();
        document.Param.OutputDir = Path.Combine(dir, "out");
        document.Param.DestFiles = [SaveSheets(Path.Combine(dir, "orig"), "a.xlsx", new() { ["S"] = [["名称", "x"], ["y", 1.0]], ["T"] = [["t"]] })];

        Assert.True(document.CreateTask([SaveSheets(Path.Combine(dir, "new"), "a.xlsx", new() { ["S"] = [["名称改", "x"], ["y", 2.0]], ["T"] = [["t2"]] })]).Start(_ => true));

        // There are three differences, A1 and B2 on S and A1 on T, so the header plus three rows
        // gives LastRowNum 3.
        Assert.Equal(3, FirstSheet(Path.Combine(dir, "out", "比较结果.xlsx")).LastRowNum);
        var marked = FirstSheet(Path.Combine(dir, "out", "a.xlsx"));
        Assert.Equal("原始内容：名称", marked.GetRow(0).GetCell(0).CellComment.String.String);
        Assert.Equal("原始内容：1", marked.GetRow(1).GetCell(1).CellComment.String.String);
    }
}
