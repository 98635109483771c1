/*
 * Registers a rule-based batch validation document for Excel files, derived from the single-file
 * rule-parameter base, and creates the task that runs it.
 */
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Rules;
using CalraZo.Core.Tasks;
using CalraZo.Utils;
using CalraZo.WinFormUI;

namespace CalraZo.DataValidate.Addin
{
    [DocumentGroup(Group = "内容校验", GroupOrder = 6)]
    [DocumentTask(Id = "DF7F458213F1", Name = "FileValidateDocument", Title = "批量校验Excel文件", Icon = "FileValidateDocument", ItemOrder = 2, Description = "批量校验xls、xlsx文件内容是否符合设置的规则要求，并输出校验成果文件。")]
    [DocumentUpgrade(OldTypeNames = new string[] { "CalraZo.TaskDocument.FileValidateDocument" })]
    public class FileValidateDocument : WinFormUI.SingleFileRuleParamDocument<FileValidateParam>
    {
        // Each call builds a new FileValidateTask over the given paths and gives it this
        // document's current Param object, so settings edited in the document reach the task.
        public override IDataAnalysisTask CreateTask(string[] pathNames)
        {
            return new FileValidateTasks.FileValidateTask(this, pathNames) { Param = Param };
        }
    }
}
