using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Core.Tasks;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Utils;
using CalraZo.Utils.IO;
using NPOI.XSSF.UserModel;

namespace ContentQuery
{
    /// <summary>
    /// 条件查询任务
    /// </summary>
    internal class ContentQueryTask : ConditionExcelTask<FileContentQueryParam>, IDataAnalysisTask<FileContentQueryParam>
    {
        public ContentQueryTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
        {
        }

        /// <summary>
        /// Always returns true without calling DoQuery or DoAfterAction, so no result sheet is
        /// made.
        /// </summary>
        public override bool Start(Func<ReportProgress, bool> o)
        {

            return true;
        }

        /// <summary>
        /// 查询每一个文件
        /// </summary>
        private bool DoQuery(Func<ReportProgress, bool> action)
        {
            return true;
        }

        /// <summary>
        /// Returns null, so a caller must check the result before walking the rows.
        /// </summary>
        private List<IRow> GetSearchFileRows(ISheet workSheet)
        {

            return null;
        }

        /// <summary>
        /// Returns null; no source address is ever built.
        /// </summary>
        private ExcelAddress GetSourceCellAddress()
        {
           
            return null;
        }

        private bool DoAfterAction(Func<ReportProgress, bool> action)
        {           
            return true;
        }

        private void SetHeader(ISheet sheet, string title, int i)
        {

        }

        /// <summary>
        /// Reports done for any count, zero included.
        /// </summary>
        private bool IsDone(int outCnt)
        {
            return true;
        }

        private ICellStyle CreateCellStyle(IWorkbook workbook)
        {

            return null;
        }

        /// <summary>
        /// Always returns 0, so any append would begin at the top of the sheet.
        /// </summary>
        private int GetAppendPos(ISheet workSheet)
        {
            return 0;
        }
    }
}
