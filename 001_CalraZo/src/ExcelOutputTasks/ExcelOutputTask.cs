using ExcelOutputTasks;
using NPOI.SS.Formula.Functions;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Tasks;
using CalraZo.Utils;

namespace ExcelOutputTasks;

/// <summary>
/// CSV文件转XlSX文件类
/// </summary>
internal class ExcelOutputTask : OutMultiFileDataTask, IExcelOutMultiFileTask, IDataAnalysisTask
{
    public ExcelOutputTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
    {
    }

    /// <summary>
    /// This always returns true and never calls reportProgressEvent.
    /// </summary>
    public override bool Start(Func<ReportProgress, bool> reportProgressEvent)
    {
        return true;
    }
}
