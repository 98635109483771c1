using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Rules.Other;
using CalraZo.WinFormUI;

namespace CalraZo.SpliteFile.Addin;

/// <summary>
/// The old type name is this class's own, as on the other documents. Keep the Id unchanged so
/// existing documents still resolve.
/// </summary>
[DocumentUpgrade(OldTypeNames = new[] { "CalraZo.TaskDocument.SplitSheetFileDocument" })]
[DocumentTask(Title = "按表拆分Excel文件内容", Id = "DD065F87C108", Name = "SplitSheetFileDocument",
    Icon = nameof(SplitSheetFileDocument), Description = "根据属性面板设置的规则分割Excel文件表数据，分割的数据输出至多个文件。", ItemOrder = 3)]
[DocumentGroup(Group = "文件分割", GroupOrder = 4)]
public class SplitSheetFileDocument : MultiFileRuleParamDocument<ContentSheetSplitParam>
{
    // Creates the sheet-split task for the given workbooks.
    public override IDataAnalysisTask CreateTask(string[] files)
    {
        return new SheetSplitTasks.SheetSplitTask(this, files) { Param = Param };
    }
}
