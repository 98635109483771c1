using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Rules;
using CalraZo.Core.Tasks;
using CalraZo.Utils;
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace FileValidateTasks
{
    /// <summary>
    /// Excel文件内容校验
    /// </summary>
    class FileValidateTask : ExcelOutSingFileTask<FileValidateParam>, IDataAnalysisTask<FileValidateParam>, IDataAnalysisTask
    {
        public FileValidateTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
        {
        }

        public override bool Start(Func<ReportProgress, bool> reportProgress)
        {
            return true;
        }
        
        /// <summary>
        /// 准备成果数据
        /// </summary>
        /// <param name="results"></param>
        /// <returns></returns>
        private List<Dictionary<string, object>> PrepareResultData(List<ValidateResult> results)
        {
            return null;
        }

        /// <summary>
        /// 获取表达相关字段信息
        /// </summary>
        /// <returns></returns>
        private List<TableFieldInfo> GetTableFields()
        {
            return null;
        }
    }
}
