using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using System;

namespace App.DataExtracting
{
    /// <summary>
    /// 批量文件抓取Excel数据任务
    /// </summary>
    internal class DataExtractExcelTask : CalraZo.Core.Tasks.ExcelOutSingFileTask<DataExtractParam>
    {
        public DataExtractExcelTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
        {
        }

        /// <summary>
        /// This is the task DataExractDocument creates. It is typed on DataExtractParam, so Excel
        /// extraction rules only reach it through Params.
        /// </summary>
        public override bool Start(Func<ReportProgress, bool> o)
        {
            return true;
        }
    }
}
