using System;
using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Rules.Other;
using NPOI.SS.UserModel;
using CalraZo.Core.Tasks;

namespace DocDataFillTasks;

/// <summary>
/// Task that fills one Word document for each spreadsheet row, using the DocDataFillParam settings.
/// </summary>
internal class DocDataFillTask : OutMultiFileDataTask<DocDataFillParam>, IDataAnalysisTask<DocDataFillParam>, IDataAnalysisTask
{
    public DocDataFillTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
    {
    }

    public override bool Start(Func<ReportProgress, bool> progress)
    {
        return true;
    }
}
