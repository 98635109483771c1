/*
 * Declares the fill-back job of the 文件合并 group. Unlike its siblings, it derives directly from
 * SingleFileRuleParamDocument with FileMergeInputSheetParam and has no DocumentUpgrade mapping.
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
/// ItemOrder 6 puts this job last in the merge group, after the other merge documents.
/// </summary>
[DocumentTask(Title = "Excel文件回填至一个表", Icon = "FileMergeInputDocument", Description = "根据属性面板设置的规则将多个Excel文件数据回填至指定的表，以此完成数据的收集。", Id = "F53649E36321", Name = "FileMergeInputDocument", ItemOrder = 6)]
[DocumentGroup(Group = "文件合并", GroupOrder = 5)]

public class FileMergeInputDocument : SingleFileRuleParamDocument<FileMergeInputSheetParam>
{
    public override IDataAnalysisTask CreateTask(string[] docPath)
    {
        // No MergeMode is set. The lookup task keys the fill-back workbook's rows by the condition
        // column, then copies rule values from matching source rows into them.
        return new FileMergeLookupTasks.FileMergeLookupTask(this, docPath) { Param = Param };
    }
}
