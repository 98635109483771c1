using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Tasks;
using CalraZo.Utils;

namespace CalraZo.DataValidate.Addin
{
    /// <summary>
    /// Both documents give the same Group and GroupOrder, so they appear together under one
    /// content-validation group; ItemOrder 1 places this task before the validation task, which
    /// uses ItemOrder 2.
    /// </summary>
    [DocumentGroup(Group = "内容校验", GroupOrder = 6)]
    [DocumentTask(Id = "F37FEF8A1651", Name = "FileCompareDocument", Title = "批量比较Excel文件内容", Icon = "FileCompareDocument", ItemOrder = 1, Description = "批量比较xls、xlsx文件内容是否一致，输出比较结果文件，并在目标文档不一致的单元格上进行标注。")]
    [DocumentUpgrade(OldTypeNames = new string[] { "CalraZo.TaskDocument.FileCompareDocument" })]
    public class FileCompareDocument : WinFormUI.MultiFileRuleParamDocument<FileCompareParam>
    {
        // This document derives from the multi-file rule-parameter base, so its results go to a
        // folder (marked copies and the result list), unlike the single-file validation document.
        public override IDataAnalysisTask CreateTask(string[] pathNames)
        {
            return new FileCompareTasks.FileCompareTask(this, pathNames) { Param = Param };
        }

    }
}
