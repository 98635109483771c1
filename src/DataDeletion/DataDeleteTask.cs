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
        /// Deletes, in each file, the rows of sheet SheetIndex after StartRow that match the
        /// query rules (the rows below move up) and saves the file in OutDir.
        /// </summary>
        public override bool Start(Func<ReportProgress, bool> callback)
        {
            for (int i = 0; i < SrcFiles.Length; i++)
            {
                if (!callback(new ReportProgress(SrcFiles.Length, i + 1, SrcFiles[i]))) return false;
                var book = ExcelReaderHelper.OpenExcel(SrcFiles[i]);
                var sheet = book.GetSheetAt(Param.SheetIndex);
                for (int r = sheet.LastRowNum; r >= Math.Max(Param.StartRow - 1, 0); r--)
                {
                    if (sheet.GetRow(r) is not { } row || !RuleMatchHelper.MatchContent(Param.QueryRules ?? [], row)) continue;
                    sheet.RemoveRow(row);
                    if (r < sheet.LastRowNum) sheet.ShiftRows(r + 1, sheet.LastRowNum, -1);
                }
                WriteTargetFile(book, OutputPath(SrcFiles[i], Path.GetFileName(SrcFiles[i])));
            }
            return true;
        }
    }
}
