using System;
using System.Windows.Forms;
using CalraZo.Base;
using CalraZo.Core.Tasks;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Utils;

namespace ComplexReplace
{
    /// <summary>
    /// 复杂内容替换任务
    /// </summary>
    internal class ComplexReplaceTask : OutMultiFileDataTask<ContentComplexReplaceRule>, IDataAnalysisTask<ContentComplexReplaceRule>
    {
        public ComplexReplaceTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
        {
        }

        /// <summary>
        /// Always returns true and never calls DoFile, so no output is written.
        /// </summary>
        public override bool Start(Func<ReportProgress, bool> o)
        {
           
            return true;
        }

        /// <summary>
        /// Reports success for any file pair without opening either one.
        /// </summary>
        private bool DoFile(string fileName, string outFileName)
        {
          
            return true;
        }       
    }
}
