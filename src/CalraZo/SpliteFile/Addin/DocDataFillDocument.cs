using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.WinFormUI;

namespace CalraZo.SpliteFile.Addin;

/// <summary>
/// ItemOrder places this entry last among the four tasks that share the GroupOrder 4 group.
/// </summary>
[DocumentTask(Title = "Excel数据填充Word文件", Id = "610FED52C657", Name = "DocDataFillDocument",
    Icon = nameof(DocDataFillDocument), Description = "根据属性面板设置的规则将Excel文件表数据一行填充至一个Word文件。", ItemOrder = 5)]
[DocumentGroup(Group = "文件分割", GroupOrder = 4)]
public class DocDataFillDocument : MultiFileRuleParamDocument<DocDataFillParam>
{
    /// <summary>
    /// Returns the fill task that writes one Word file per row of the given workbooks.
    /// </summary>
    public override IDataAnalysisTask CreateTask(string[] files)
    {
        return new DocDataFillTasks.DocDataFillTask(this, files) { Param = Param };
    }
}
