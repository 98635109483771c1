/*
 * Declares a document task that renames, copies or moves files in bulk by rules; CreateTask builds
 * a FileOperationOutputTask from the selected files and the document's Param.
 */
using CalraZo.Base.Attributes;
using CalraZo.Core.Params;
using CalraZo.Core.Tasks;
using CalraZo.WinFormUI;
using CalraZo.Base;
using NPOI.SS.UserModel;
using CalraZo.Extensions;
using System.Text.RegularExpressions;
using FileOperationTasks;

namespace CalraZo.DataExtraction.Addin
{
    [DocumentTask(Title = "批量整理文件", Id = "4084E524F69E", Name = "FileOperationDocument", Icon = "FileOperationDocument", ItemOrder = 4,
      Description = "根据Excel文件内容及属性面板设置的规则批量重合名文件、复制文件或移动文件路径。")]
    [DocumentGroup(Group = "其它", GroupOrder = 8)]
    public class FileOperationDocument : SingleFileRuleParamDocument<FileOperationParam>
    {
        public override IDataAnalysisTask CreateTask(string[] fileNames)
        {
            FileOperationOutputTask task = new FileOperationOutputTask(this, fileNames);
            task.Param = Param;
            // The same file array goes to both the constructor and SrcFiles.
            task.SrcFiles = fileNames;
            return task;
        }
    }
}
