/*
 * Declares a multi-file document task that fills row data of Excel sheets into set columns by
 * rules; CreateTask wraps the selected files and the document's Param in a RowConvertColumnTask.
 */
using System.ComponentModel;
using CalraZo.Base.Attributes;
using CalraZo.Core.Params;
using CalraZo.Core.Tasks;
using CalraZo.WinFormUI;
using CalraZo.Base;
using CalraZo.Base.Model;
using NPOI.SS.UserModel;
using NPOI.HSSF.Extractor;
using NPOI.XSSF.Extractor;
using CalraZo.Extensions;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using RowConvertTasks;

namespace CalraZo.Misc.Addin
{
    [DocumentTask(Title = "Excel行数据转列数据", Id = "6EF79F23EE39", Name = "RowConvertColumnDocument", Icon = "RowConvertColumnDocument", ItemOrder = 1,
      Description = "根据属性面板设置的规则将Excel文件表中行数据填充至指定的列。")]
    [DocumentGroup(Group = "其它", GroupOrder = 8)]
    [DocumentUpgrade(OldTypeNames = new []{ "CalraZo.TaskDocument.RowConvertColumnDocument" })]
    public class RowConvertColumnDocument : MultiFileRuleParamDocument<RowConvertColumnParam>
    {
        public override IDataAnalysisTask CreateTask(string[] fileNames)
        {
            RowConvertColumnTask task = new RowConvertColumnTask(this, fileNames);
            // Param comes from this document after construction, and SrcFiles repeats the array
            // given to the constructor.
            task.Param = Param;
            task.SrcFiles = fileNames;
            return task;
        }
    }
}
