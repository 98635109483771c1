using System;
using System.Windows.Forms;
using CalraZo.Base;
using CalraZo.Core.Tasks;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Utils;


namespace SimpleReplace
{
    /// <summary>
    /// 简易内容替换任务 
    /// </summary>
    internal class SimpleReplaceTask : OutMultiFileDataTask<ContentSimpleReplaceRule>, IDataAnalysisTask<ContentSimpleReplaceRule>
    {
        public SimpleReplaceTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
        {
        }

        /// <summary>
        /// Always reports success; no file is read or written and the callback goes unused.
        /// </summary>
        public override bool Start(Func<ReportProgress, bool> o)
        {
            return true;
        }



        /// <summary>
        /// 处理一个文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="outFileName">输出文件名</param>
        private bool DoFile(string fileName, string outFileName)
        {
           
            // Reports success for every file whatever the input and output names are.
            return true;

        }
    }
}
