using System;
using System.Collections.Generic;
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Rules.Other;
using CalraZo.Core.Tasks;

namespace ContentSplitTasks;

/// <summary>
/// Task that splits sheet contents into several files or into several sheets, driven by
/// ContentSplitParam.
/// </summary>
internal class ContentSplitTask : OutMultiFileDataTask<ContentSplitParam>, IDataAnalysisTask<ContentSplitParam>, IDataAnalysisTask
{
    public ContentSplitTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
    {
    }

    public override bool Start(Func<ReportProgress, bool> progress)
    {
        return true;
    }

    private bool SplitToFiles(Func<ReportProgress, bool> progress)
    {
        return true;
    }

    private bool SplitToSheets(Func<ReportProgress, bool> progress)
    {
        return true;
    }

    /// <summary>
    /// Copies a row range from the source sheet to the target sheet. The name parameter labels the
    /// copied block.
    /// </summary>
    private void CopyRows(ISheet source, ISheet target, int startRow, int endRow, string name)
    {
    }

    /// <summary>
    /// Output fields shared by every split target, so each output keeps the same columns.
    /// </summary>
    private List<TableFieldInfo> GetOutputFields()
    {
        return null;
    }

    /// <summary>
    /// Public, unlike the other helpers here, so callers outside this class can split a sheet at a
    /// given row index.
    /// </summary>
    public void SplitSheetAt(ISheet sheet, int rowIndex)
    {
    }
}
