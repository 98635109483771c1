/*
 * Declares the job that merges all chosen sheets of all source files into one output sheet, or
 * into one sheet per configured table, through FileMergeToSheetTask in OneSheet mode.
 */
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Core.Params;
using CalraZo.Core.Rules;
using CalraZo.Core.Rules.Other;
using CalraZo.Core.Tasks;
using CalraZo.WinFormUI;
using System.ComponentModel;

namespace CalraZo.MergeFile.Addin;

/// <summary>
/// ItemOrder 4; all input data lands in one sheet of one file.
/// </summary>
[DocumentTask(Title = "合并Excel文件至一个表", Icon = "FileMergeToSheetDocument", Description = "根据属性面板设置的规则将多个Excel文件合并为一个文件一个工作表，原文件的所有数据均存在合并后的一个表中。",
Id = "F3CBC6C38CEC", Name = "FileMergeToSheetDocument", ItemOrder = 4)]
[DocumentUpgrade(OldTypeNames = new string[] { "CalraZo.TaskDocument.FileMergeToSheetDocument" })]
[DocumentGroup(Group = "文件合并", GroupOrder = 5)]
public class FileMergeToSheetDocument : MergeFileDocument<FileMergeToSheetParam>
{
    public override IDataAnalysisTask CreateTask(string[] docPath)
    {
        // Any mode other than SameSheetName sends Start to MergeToSheet. With no tables, the
        // output sheet takes the first source sheet's name, or Sheet1 when no sheets were read.
        return new FileMergeSheetTasks.FileMergeToSheetTask(this, docPath) { Param = Param, MergeMode = CalraZo.Core.FileMergeMode.OneSheet };
    }
}
