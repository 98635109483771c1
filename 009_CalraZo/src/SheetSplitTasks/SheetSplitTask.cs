using System;
using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Tasks;
using NPOI.SS.UserModel;

namespace SheetSplitTasks;

/// <summary>
/// Splits a workbook by sheet. It uses the non-generic base and keeps its settings in SplitParam.
/// </summary>
internal class SheetSplitTask : OutMultiFileDataTask, IExcelOutMultiFileTask, IDataAnalysisTask
{
    public SheetSplitTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
    {
    }

    /// <summary>
    /// Typed view of the task's settings as ContentSheetSplitParam.
    /// </summary>
    private ContentSheetSplitParam SplitParam
    {
        get
        {
            return null;
        }
        set
        {
        }
    }

    public override bool Start(Func<ReportProgress, bool> progress)
    {
        return true;
    }
}
