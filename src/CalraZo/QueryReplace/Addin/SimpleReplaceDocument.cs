/*
 * Registers the simple batch-replace document for Excel files. CreateTask passes the chosen files
 * and the document's Param to a SimpleReplaceTask, which writes the results to an output
 * directory.
 */
using CalraZo.Core.Params;
using CalraZo.WinFormUI;
using CalraZo.Base.Model;
using System.Windows.Forms;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using SimpleReplace;

namespace CalraZo.QueryReplace.Addin
{
    /// <summary>
    /// 简单内容的批量替换文档
    /// </summary>
    [DocumentUpgradeAttribute(OldTypeNames = new[] { "CalraZo.TaskDocument.SimpleReplaceDocument" })]
    [DocumentTaskAttribute(Title = "简单Excel文件内容替换", Icon = "SimpleReplaceDocument", Id = "C707C41AB7D9", Name = "SimpleReplaceDocument", ItemOrder = 1,
        Description = "根据属性面板设置的规则跨文件批量替换数据，"
        + "替换结果输出为至指定的目录。")]
    [DocumentGroup(Group = "批量替换内容", GroupOrder = 3)]
    public class SimpleReplaceDocument : MultiFileRuleParamDocument<ContentSimpleReplaceRule>
    {
        public override IDataAnalysisTask CreateTask(string[] files)
        {
            var task = new SimpleReplaceTask(this, files);
            // The files are assigned to SrcFiles again after the constructor received them, and no
            // Excel filter is applied.
            task.SrcFiles = files;//文件列表
            task.Param = Param;
            return task;
        }
    }
}
