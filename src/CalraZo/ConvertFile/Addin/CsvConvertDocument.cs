/*
 * Registers, through its class attributes, a document task in the format-conversion group that
 * accepts .csv files and hands each run's file list to a CsvToXlsxTask.
 */
using CalraZo.Base;
using CalraZo.Base.Attributes;
using ExcelOutputTasks;
using CsvToXlsxTasks;
using CalraZo.Core.Params;
using CalraZo.Core.Tasks;
using CalraZo.WinFormUI;

namespace CalraZo.ConvertFile.Addin;

[DocumentTask(Title = "CSV转Excel文件", Id = "6DB79F44DF20", Icon = nameof(CsvConvertDocument), Name = nameof(CsvConvertDocument), ItemOrder = 1, Description = "从csv文件格式批量转换为xlsx文件格式。")]
[DocumentGroup(Group = "格式转换", GroupOrder = 7)]
[DocumentUpgrade(OldTypeNames = ["CalraZo.TaskDocument.CsvConvertDocument"])]
public class CsvConvertDocument : MultiFileRuleParamDocument<CsvConvertXlsxParam>
{
    #region Public 属性

    /// <summary>允许添加的文件类型</summary>
    public override string AllowAddFileType
    {
        get { return ".csv"; }
    }

    public override string AddFileFilter => SNotepad.Instance.Excel_Csv();

    #endregion Public 属性

    #region Public 方法

    /// <summary>创建任务</summary>
    public override IDataAnalysisTask CreateTask(string[] lstFile)
    {
        // The file list goes straight to the task, which converts the files in the order given.
        var task = new CsvToXlsxTask(this, lstFile);
        // The task is given the result of Param.Clone(), not this document's own Param object.
        task.Param = Param.Clone();
        return task;
    }

    #endregion Public 方法
}
