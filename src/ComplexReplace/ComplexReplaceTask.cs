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
        /// In each row of the chosen sheets that matches a rule's conditions, every target rule
        /// of that rule sets its column.
        /// </summary>
        private bool DoFile(string fileName, string outFileName)
        {
            var book = ExcelReaderHelper.OpenExcel(fileName);
            var sheets = Param.SheetIndex < 0 ? Enumerable.Range(0, book.NumberOfSheets) : [Param.SheetIndex];
            foreach (var row in sheets.Select(book.GetSheetAt).SelectMany(s => s.GetRowIter()))
            {
                foreach (var rule in (Param.ConditionReplaceRules ?? []).Where(r => RuleMatchHelper.MatchContent(r.QueryRules ?? [], row)))
                {
                    foreach (var target in rule.Replaces) target.Provider?.ReplaceContent(row, null, rule);
                }
            }
            WriteTargetFile(book, outFileName);
            return true;
        }
    }
}
