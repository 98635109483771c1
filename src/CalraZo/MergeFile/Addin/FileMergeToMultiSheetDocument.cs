/*
 * Declares the job that copies each chosen source sheet into its own sheet of a single output
 * workbook, using FileMergeRunTask in MultiSheet mode.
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
using System.Resources;

namespace CalraZo.MergeFile.Addin;

/// <summary>
/// ItemOrder 3; each input workbook becomes one sheet of the output file.
/// </summary>
[DocumentTask(Title = "合并Excel文件至一个文件", Icon = "FileMergeToMultiSheetDocument", Description = "根据属性面板设置的规则将多个Excel文件合并为一个文件多个工作表，合并后每个工作表为原来的一个Excel文件。",
Id = "E2CBC6C38654", Name = "FileMergeToMultiSheetDocument", ItemOrder = 3)]
[DocumentUpgrade(OldTypeNames = new string[] { "CalraZo.TaskDocument.FileMergeToMultiSheetDocument" })]
[DocumentGroup(Group = "文件合并", GroupOrder = 5)]
public class FileMergeToMultiSheetDocument : MergeFileDocument<FileMergeParam>
{
    public override IDataAnalysisTask CreateTask(string[] docPath)
    {
        // In MultiSheet mode a sheet is named after its file, with "-" and the sheet name added
        // when Param.SheetIndex is negative. On a clash, "(n)" is appended to the name cut to 27
        // characters, repeating until the name is free.
        return new FileMergeRuleTasks.FileMergeRunTask(this, docPath) { Param = Param, MergeMode = FileMergeMode.MultiSheet };
    }
}
