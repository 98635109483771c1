/*
 * Declares the free column split task. It passes the selected workbooks and its SplitColumnsParam
 * to ColumnGroupSplitTask, whose SplitMode choice yields several files or one file with several
 * sheets.
 */
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Rules.Other;
using CalraZo.WinFormUI;

namespace CalraZo.SpliteFile.Addin;

/// <summary>
/// Saved documents with the old type name load as this class.
/// </summary>
[DocumentUpgrade(OldTypeNames = new[] { "CalraZo.TaskDocument.SplitColumnOutputoDcument" })]
[DocumentTask(Title = "按列自由分割Excel文件", Id = "DFE66884F163", Name = "SplitColumnOutputoDcument",
    Icon = nameof(SplitColumnOutputoDcument), Description = "根据属性面板设置的规则依据单列分组分割数据，分割的数据输出至多个文件或一个文件多个工作表。",
    ItemOrder = 2)]
[DocumentGroup(Group = "文件分割", GroupOrder = 4)]
public class SplitColumnOutputoDcument : MultiFileRuleParamDocument<SplitColumnsParam>
{
    public override IDataAnalysisTask CreateTask(string[] files)
    {
        return new ColumnSplitTasks.ColumnGroupSplitTask(this, files) { Param = Param };
    }
}
