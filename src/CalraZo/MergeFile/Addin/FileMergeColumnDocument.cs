/*
 * Declares the same-column merge job of the 文件合并 group. Running it hands the chosen source files
 * to a FileMergeRunTask in SameColumnName mode, together with this document's parameters.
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
/// ItemOrder 1 places this first among the five merge documents that share group "文件合并".
/// </summary>
[DocumentTask(Title = "合并Excel表中相同列", Icon = "FileMergeColumnDocument", Description = "根据属性面板设置的规则将多个Excel文件不同表的相同列进行合并，取合并数据的并集。", Id = "E32346C38754", Name = "FileMergeColumnDocument", ItemOrder = 1)]
[DocumentUpgrade(OldTypeNames = new string[] { "CalraZo.TaskDocument.FileMergeColumnDocument" })]
[DocumentGroup(Group = "文件合并", GroupOrder = 5)]
public class FileMergeColumnDocument : MergeFileDocument<FileMergeParam>
{
    public override IDataAnalysisTask CreateTask(string[] docPath)
    {
        // SameColumnName makes the run task gather the rows of every chosen sheet into one sheet.
        // Its columns are the header names in first-seen order, each name once, and a name
        // repeated within a row keeps the first cell's value.
        return new FileMergeRuleTasks.FileMergeRunTask(this, docPath) { Param = Param, MergeMode = FileMergeMode.SameColumnName };
    }
}
