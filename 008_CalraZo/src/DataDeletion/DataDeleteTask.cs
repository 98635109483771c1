using System;
using System.Windows.Forms;
using CalraZo.Base;
using CalraZo.Core.Tasks;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Utils;

namespace DataDeletion
{
    /// <summary>
    /// 批量删除Excel文件的行数据的任务
    /// </summary>
    internal class DataDeleteTask : OutMultiFileDataTask<DataDeleteParam>, IDataAnalysisTask<DataDeleteParam>
    {
        public DataDeleteTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
        {
        }



        /// <summary>
        /// Always returns true without touching any file, and the progress callback is never
        /// called.
        /// </summary>
        public override bool Start(Func<ReportProgress, bool> o)
        {

            return true;
        }
    }
}
