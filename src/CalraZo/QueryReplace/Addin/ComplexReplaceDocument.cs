/*
 * Registers a document task that batch-replaces Excel content across several files by rules from
 * the property panel. CreateTask turns the document's files and rule parameters into a
 * ComplexReplaceTask.
 */
using CalraZo.Core.Params;
using CalraZo.WinFormUI;
using CalraZo.Base.Model;
using System.Windows.Forms;
using CalraZo.Base;
using CalraZo.Base.Attributes;

namespace CalraZo.QueryReplace.Addin
{
    /// <summary>
    /// 复杂内容替换文档
    /// </summary>
    [DocumentTaskAttribute(Title = "复杂Excel文件内容替换", Icon = "ComplexReplaceDocument", Id = "B708DD35CE7F", Name = "ComplexReplaceDocument", ItemOrder = 2,
        Description = "根据属性面板设置的规则跨文件批量替换数据，"
        + "替换结果输出为至指定的目录。")]
    [DocumentUpgradeAttribute(OldTypeNames = new[] { "CalraZo.TaskDocument.ComplexReplaceDocument" })]
    [DocumentGroup(Group = "批量替换内容", GroupOrder = 3)]

    public class ComplexReplaceDocument : MultiFileRuleParamDocument<ContentComplexReplaceRule>
    {
        public override IDataAnalysisTask CreateTask(string[] files)
        {
            // The object initializer sets Param after the constructor has run. Files go straight
            // to the constructor without the Excel filtering that ContentQueryDocument applies.
            return new ComplexReplace.ComplexReplaceTask(this, files) { Param = Param };
        }
    }
}
