using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core;
using CalraZo.Core.Params;
using CalraZo.Core.Rules.ContentMatchRules;
using CalraZo.Core.Tasks;
using CalraZo.Utils;
using System;
using System.Collections.Generic;

namespace App.DataMatching
{
    /// <summary>
    /// 数据匹配自定义任务
    /// </summary>
    internal class DataMatchExcelTask : ExcelOutSingFileTask<DataMatchParam>
    {
        public DataMatchExcelTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
        {
        }

        /// <summary>
        /// This is the task DataMatchDocument creates, typed on DataMatchParam. It is the only task
        /// that works across files, not one file at a time.
        /// </summary>
        public override bool Start(Func<ReportProgress, bool> o)
        {
            return true;
        }


        private List<TableFieldInfo> GetOutputFields(TableMatchOutputRule outputRule)
        {
            return null;
        }
    }
}
