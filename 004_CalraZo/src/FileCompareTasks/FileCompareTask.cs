using NPOI.SS.Formula.Functions;
using NPOI.SS.Formula.PTG;
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Rules;
using CalraZo.Core.Tasks;
using CalraZo.Utils;
using System;
using System.Collections.Generic;

namespace FileCompareTasks
{
    /// <summary>
    /// 批量比较Excel文件内容
    /// </summary>
    class FileCompareTask : OutMultiFileDataTask<FileCompareParam>, IDataAnalysisTask<FileCompareParam>, IDataAnalysisTask
    {
        public FileCompareTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
        {
        }

        /// <summary>
        /// The progress callback returns a bool, so any progress report made here yields a value
        /// the task can check before it continues.
        /// </summary>
        public override bool Start(Func<ReportProgress, bool> reportProgress)
        {
            return true;
        }

        /// <summary>
        /// 比较两个Excel文件
        /// </summary>
        /// <param name="file1"></param>
        /// <param name="file2"></param>
        /// <returns></returns>
        private List<CompareResult> CompareFiles(string file1, string file2)
        {
            return null;
        }

        /// <summary>
        /// 比较 Excel文件 单个单元格，不一致则按设定的标注规则进行标记
        /// </summary>
        /// <param name="srcCell"></param>
        /// <param name="targetCell"></param>
        /// <returns></returns>
        private bool CompareCell(ICell srcCell, ICell targetCell)
        {
            return true;
        }

        /// <summary>
        /// 准备成果数据
        /// </summary>
        /// <param name="results"></param>
        /// <returns></returns>
        private List<Dictionary<string, object>> PrepareResultData(List<CompareResult> results)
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
