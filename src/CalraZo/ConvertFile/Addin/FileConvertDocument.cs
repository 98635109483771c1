/*
 * Registers a document task in the same format-conversion group that accepts .xls files and hands
 * each run's file list to an ExcelOutputTask, which rewrites every sheet into an .xlsx workbook.
 */
using CalraZo.Base;
using CalraZo.Base.Attributes;
using ExcelOutputTasks;
using CalraZo.Core.Params;
using CalraZo.Core.Tasks;
using CalraZo.WinFormUI;

namespace CalraZo.ConvertFile.Addin;

[DocumentTask(Title = "XLS转XLSX", Id = "5DA77F91DE19", Icon = nameof(FileConvertDocument), Name = nameof(FileConvertDocument), ItemOrder = 2, Description = "从xls文件格式批量转换为xlsx文件格式。")]
[DocumentGroup(Group = "格式转换", GroupOrder = 7)]
[DocumentUpgrade(OldTypeNames = ["CalraZo.TaskDocument.FileConvertDocument"])]
public class FileConvertDocument : MultiFileRuleParamDocument<FileConvertParam>
{
    #region Public 属性

    /// <summary>允许添加的文件类型</summary>
    public override string AllowAddFileType
    {
        get { return ".xls"; }
    }

    /// <summary>文件过滤</summary>
    public override string AddFileFilter => SNotepad.Instance.Excel_Xls();

    #endregion Public 属性

    #region Public 方法

    /// <summary>创建任务</summary>
    public override IDataAnalysisTask CreateTask(string[] lstFile)
    {
        // Unlike the CSV document, which builds a CsvToXlsxTask, this builds the sheet-copying
        // ExcelOutputTask.
        var task = new ExcelOutputTask(this, lstFile);
        // The task gets Param.Clone(), not this document's Param object.
        task.Param = this.Param.Clone();
        return task;
    }

    #endregion Public 方法
}
