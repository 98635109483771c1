using System;
using System.Collections.Generic;
using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Rules.Other;
using NPOI.SS.UserModel;
using CalraZo.Core.Tasks;

namespace ColumnSplitTasks;

/// <summary>
/// Task that splits a workbook by column groups, either into separate files or into sheets of one
/// file. Its settings come from SplitColumnsParam.
/// </summary>
internal class ColumnGroupSplitTask : OutMultiFileDataTask<SplitColumnsParam>, IDataAnalysisTask<SplitColumnsParam>, IDataAnalysisTask
{
    public ColumnGroupSplitTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
    {
    }

    /// <summary>
    /// The progress callback gets a ReportProgress and returns a bool that the run can check
    /// between steps.
    /// </summary>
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
    /// Writes one split output table into the given sheet of the target workbook.
    /// </summary>
    private void WriteOutputTable(IWorkbook workbook, ISheet sheet, SplitOutputTable table)
    {
    }

    /// <summary>
    /// Builds the output field list for a table, matched against the source header row.
    /// </summary>
    private List<TableFieldInfo> GetTableFields(SplitOutputTable table, IRow headerRow)
    {
        return null;
    }
}
