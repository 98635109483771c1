using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using System;

namespace App.DataExtractingDoc
{
    /// <summary>
    /// 批量文件抓取Word数据任务
    /// </summary>
    internal class DataExtractDocExcelTask : CalraZo.Core.Tasks.ExcelOutSingFileTask<DataExtractDocParam>
    {
        public DataExtractDocExcelTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
        {
        }

        /// <summary>
        /// This is the task DataExractWordDocument creates. It is typed on DataExtractDocParam,
        /// kept separate from the Excel parameter type.
        /// </summary>
        public override bool Start(Func<ReportProgress, bool> o)
        {
            return true;
        }
    }
}
