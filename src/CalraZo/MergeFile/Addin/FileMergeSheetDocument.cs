/*
 * Declares the same-sheet-name merge job. Its task reads the chosen sheets of every source file
 * and merges the sheets that share a name into one output sheet each.
 */
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Core;
using CalraZo.Core.Params;
using CalraZo.Core.Rules;
using CalraZo.Core.Rules.Other;
using CalraZo.Core.Tasks;
using CalraZo.Utils;
using CalraZo.WinFormUI;
using System.ComponentModel;

namespace CalraZo.MergeFile.Addin;

/// <summary>
/// ItemOrder 2 places it second in the group; Id, Name and Icon identify this document type.
/// </summary>
[DocumentTask(Title = "合并Excel相同表名文件", Icon = "FileMergeSheetDocument", Description = "根据属性面板设置的规则将多个Excel文件相同表名的表格进行合并，合并后生成一个Excel文件。",
Id = "D36526C38383", Name = "FileMergeSheetDocument", ItemOrder = 2)]
[DocumentUpgrade(OldTypeNames = new string[] { "CalraZo.TaskDocument.FileMergeSheetDocument" })]
[DocumentGroup(Group = "文件合并", GroupOrder = 5)]
public class FileMergeSheetDocument : MergeFileDocument<FileMergeToSheetParam>
{
    public override IDataAnalysisTask CreateTask(string[] docPath)
    {
        // SameSheetName routes Start to MergeBySheetName. Each name group uses the Param table
        // whose SheetName equals that name; without one, the first sheet's header rows and then
        // all data rows are copied.
        return new FileMergeSheetTasks.FileMergeToSheetTask(this, docPath) { Param = Param, MergeMode = FileMergeMode.SameSheetName };
    }
}
