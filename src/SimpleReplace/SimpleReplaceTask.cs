using System;
using CalraZo.Core.Providers;
using NPOI.SS.UserModel;
using System.Windows.Forms;
using CalraZo.Base;
using CalraZo.Core.Tasks;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Utils;
using CalraZo.Utils.IO;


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
        /// Replaces in each file by DoFile and saves the result in OutDir.
        /// </summary>
        public override bool Start(Func<ReportProgress, bool> callback)
        {
            for (int i = 0; i < SrcFiles.Length; i++)
            {
                if (!callback(new ReportProgress(SrcFiles.Length, i + 1, SrcFiles[i]))) return false;
                DoFile(SrcFiles[i], OutputPath(SrcFiles[i], Path.GetFileName(SrcFiles[i])));
            }
            return true;
        }



        /// <summary>
        /// 处理一个文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="outFileName">输出文件名</param>
        private bool DoFile(string fileName, string outFileName)
        {
            // Every cell of the chosen sheets (SheetIndex, -1 for all) gets the first rule that
            // replaces it.
            var book = ExcelReaderHelper.OpenExcel(fileName);
            var sheets = Param.SheetIndex < 0 ? Enumerable.Range(0, book.NumberOfSheets) : [Param.SheetIndex];
            foreach (var row in sheets.Select(book.GetSheetAt).SelectMany(s => s.GetRowIter()))
            {
                foreach (var cell in row.Cells.ToList()) RuleMatchHelper.ReplaceContent(Param.TextReplaceRules ?? [], row, cell);
            }
            WriteTargetFile(book, outFileName);
            return true;
        }
    }
}
