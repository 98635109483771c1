/*
 * Declares a document task that turns a batch of files into one Excel worksheet by the rules in
 * its Param. It only lets Excel files be added, and CreateTask hands the chosen file names and
 * Param to a FileNameExtractTask.
 */
using CalraZo.Base.Attributes;
using CalraZo.Core.Params;
using CalraZo.Core.Tasks;
using CalraZo.Utils.Helpers;
using CalraZo.WinFormUI;
using CalraZo.Base;
using NPOI.SS.UserModel;
using FileNameExtractTasks;

namespace CalraZo.DataExtraction.Addin
{
    [DocumentTask(Title = "文件名批量转Excel工作表", Id = "3154F321F38F", Name = "DataExractFileNameDocument", Icon = "DataExractFileNameDocument", ItemOrder = 4,
      Description = "根据属性面板设置的规则批量抓取文件数据数据，形成一个文件一行数据，最终将提取的数据输出为一个Excel工作表。")]
    [DocumentGroup(Group = "其它", GroupOrder = 8)]
    public class DataExractFileNameDocument : SingleFileRuleParamDocument<FileNameExtractParam>
    {
        /// <summary>
        /// Uses the file dialog filter form, a description and its patterns split by a bar, with
        /// the two patterns joined by a semicolon.
        /// </summary>
        public override string AddFileFilter
        {
            get { return "Excel文件(*.xls,*.xlsx)|*.xls;*.xlsx"; }
        }

        public override string AllowAddFileType
        {
            get
            {
                return ExtensionHelper.ExcelExtensions;
            }
        }


        /// <summary>
        /// The task reads Param, and the document and the task share one instance.
        /// </summary>
        public override IDataAnalysisTask CreateTask(string[] fileNames)
        {
            FileNameExtractTask task = new FileNameExtractTask(this, fileNames);
            task.Param = Param;
            // The same file array goes to both the constructor and SrcFiles.
            task.SrcFiles = fileNames;
            return task;
        }
    }
}
