using CalraZo.Core;
using CalraZo.Core.Rules;
using CalraZo.Core.Rules.Files;
using CalraZo.Core.Rules.QueryRules;
using CalraZo.DataExtraction.Addin;
using CalraZo.Misc.Addin;
using CalraZo.Utils.IO;
using NPOI.SS.UserModel;
using Xunit;
using static CalraZo.Tests.TestFiles;

namespace CalraZo.Tests;

public class MiscJobTests
{
    [Fact]
    public void FileNamesBecomeOneRowEachWithTheChosenParts()
    {
        var dir = NewFolder();
        // These paths are never created; only the names are read, so the job must not need the
        // files to exist.
        string[] files = new[] { "a.xlsx", "b.docx", "c.txt" }.Select(n => Path.Combine(dir, n)).ToArray();
        var document = new DataExractFileNameDocument();
        document.Param.OutputFile = Path.Combine(dir, "out", "names.xlsx");
        document.Param.FileNameExtractRules =
        [
            new FileNameOutputRule { FieldName = "名称", ExtractMode = FileNameExtractMode.NameWithOutExt },
            new FileNameOutputRule { FieldName = "扩展名", ExtractMode = FileNameExtractMode.ExtName },
            new FileNameOutputRule { FieldName = "目录", ExtractMode = FileNameExtractMode.PathName },
        ];

        Assert.True(document.CreateTask(files).Start(_ => true));

        var sheet = FirstSheet(document.Param.OutputFile);
        // The header row holds the FieldName of each rule, in rule order.
        Assert.Equal(["名称", "扩展名", "目录"], sheet.GetRow(0).Cells.Select(c => c.StringCellValue));
        // Row 2 is the second input, so rows follow input order. PathName yields the folder
        // exactly as Path.Combine built it, without a trailing separator, and ExtName keeps the
        // dot.
        Assert.Equal(["b", ".docx", dir], sheet.GetRow(2).Cells.Select(c => c.StringCellValue));
        // LastRowNum is zero-based, so 3 means one header plus one row per input file.
        Assert.Equal(3, sheet.LastRowNum);
    }

    [Theory]
    [InlineData(FileProcessMode.Copy)]
    [InlineData(FileProcessMode.Cut)]
    public void ListedFilesAreCopiedOrMovedToTheirNewNamesAndMissingOnesReported(FileProcessMode mode)
    {
        var dir = NewFolder();
        File.WriteAllText(Path.Combine(dir, "one.txt"), "1");
        // Columns are source folder, target folder and file name. Rules combine A+C into the
        // source path and B+C into the target. The "new" folder does not exist yet, and the copy
        // below still lands in it.
        var list = Save(dir, "list.xlsx", ["源", "目标", "扩展名"], [dir, Path.Combine(dir, "new"), "one.txt"], [dir, Path.Combine(dir, "new"), "gone.txt"]);
        var document = new FileOperationDocument();
        document.Param.OutputFile = Path.Combine(dir, "report.xlsx");
        document.Param.OperationMode = mode;
        // StartRow is one-based, so 2 skips the header of the list.
        document.Param.StartRow = 2;
        document.Param.SrcFileReadRules = [new SrcFileNameInputRule { ColIndex = "A" }, new SrcFileNameInputRule { ColIndex = "C" }];
        document.Param.TargetFileReadRules = [new TargeFileNameInputRule { ColIndex = "B" }, new TargeFileNameInputRule { ColIndex = "C" }];

        Assert.True(document.CreateTask([list]).Start(_ => true));

        Assert.Equal("1", File.ReadAllText(Path.Combine(dir, "new", "one.txt")));
        // Cut removes the source and Copy keeps it.
        Assert.Equal(mode == FileProcessMode.Copy, File.Exists(Path.Combine(dir, "one.txt")));
        var report = FirstSheet(document.Param.OutputFile);
        // The status text goes in the third report column, one report row per list row, in list
        // order.
        Assert.Equal(["成功", "源文件不存在"], new[] { report.GetRow(1).GetCell(2).StringCellValue, report.GetRow(2).GetCell(2).StringCellValue });
    }

    [Fact]
    public void RowsMatchingARuleGetTheirValueCopiedIntoTheFillColumn()
    {
        var dir = NewFolder();
        // The matching row that already holds "旧" in the fill column is overwritten. The
        // non-matching row's fill cell is left empty.
        var file = Save(dir, "a.xlsx", ["类型", "值", "电话"], ["电话", "123", ""], ["地址", "北京", ""], ["电话", "456", "旧"]);
        var document = new RowConvertColumnDocument();
        document.Param.OutputDir = Path.Combine(dir, "out");
        document.Param.StartRow = 2;
        document.Param.ConvertRules = [new RowDataConvertRule { GetValueColIndex = "B", FillColIndex = "C", QueryRules = [new TextValueQueryRule { Col = "A", Value = "电话", Condition = QueryRuleTextCondition.Equal }] }];

        Assert.True(document.CreateTask([file]).Start(_ => true));

        var sheet = FirstSheet(Path.Combine(dir, "out", "a.xlsx"));
        // A blank fill cell may come back as null, hence the fallback to "".
        Assert.Equal(["123", "", "456"], Enumerable.Range(1, 3).Select(r => sheet.GetRow(r).GetCell(2)?.ToString() ?? ""));
    }

    [Fact]
    public void FormulaDateAndNumberValuesAreFilledAsShownInEverySheetForIndexMinusOne()
    {
        var dir = NewFolder();
        // The formula evaluates to "孙八缺考", so what gets copied is the computed text, not the
        // formula. The date must stay date-formatted and the number must stay numeric.
        object[][] rows = [["孙八", "=A1&\"缺考\"", ""], ["日期", new DateTime(2024, 6, 1), ""], ["分数", 90.0, ""]];
        var file = SaveSheets(dir, "a.xlsx", new() { ["S1"] = rows, ["S2"] = rows });
        var document = new RowConvertColumnDocument();
        document.Param.OutputDir = Path.Combine(dir, "out");
        // -1 processes every sheet. StartRow is left unset, so the first row is data here. The
        // NotEqual-"" rule matches every row with a non-empty column A.
        document.Param.SheetIndex = -1;
        document.Param.ConvertRules = [new RowDataConvertRule { GetValueColIndex = "B", FillColIndex = "C", QueryRules = [new TextValueQueryRule { Col = "A", Value = "", Condition = QueryRuleTextCondition.NotEqual }] }];

        Assert.True(document.CreateTask([file]).Start(_ => true));

        foreach (var sheet in Open(Path.Combine(dir, "out", "a.xlsx")).GetSheetIter())
        {
            Assert.Equal("孙八缺考", sheet.GetRow(0).GetCell(2).StringCellValue);
            Assert.True(DateUtil.IsCellDateFormatted(sheet.GetRow(1).GetCell(2)));
            Assert.Equal(CellType.Numeric, sheet.GetRow(2).GetCell(2).CellType);
        }
    }
}
