/*
 * Declares the column-grouping split as a document task in the 文件分割 group. CreateTask hands the
 * chosen workbooks and this document's ContentSplitParam to a ContentSplitTask.
 */
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.WinFormUI;

namespace CalraZo.SpliteFile.Addin;

/// <summary>
/// Documents saved under the listed old type name load as this class.
/// </summary>
[DocumentUpgrade(OldTypeNames = new[] { "CalraZo.TaskDocument.SplitColumnFileDocument" })]
[DocumentTask(Title = "按列分组拆分Excel文件内容", Id = "380CCF47C998", Name = "SplitColumnFileDocument",
    Icon = nameof(SplitColumnFileDocument), Description = "根据属性面板设置的规则分割Excel文件表数据，分割的数据输出至多个文件。", ItemOrder = 1)]
[DocumentGroup(Group = "文件分割", GroupOrder = 4)]
public class SplitColumnFileDocument : MultiFileRuleParamDocument<ContentSplitParam>
{
    // Receives the workbooks chosen for this run and returns the task that splits them.
    public override IDataAnalysisTask CreateTask(string[] files)
    {
        return new ContentSplitTasks.ContentSplitTask(this, files) { Param = Param };
    }
}
