/*
 * Registers the cross-file Excel search document. AddFiles keeps the Excel files, skipping names
 * ending with StringHelper.SpecialFileName. It stores them with the first-cell address and column
 * count in IndieParam. A background task then collects each sheet's non-empty value at
 * FirstCellLabel into IndieParam.CellValueList and reports progress. CreateTask builds a
 * ContentQueryTask over the same kind of file list and hands it the document's Param.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalraZo.Base;
using CalraZo.WinFormUI;
using CalraZo.Core.Params;
using System.Threading.Tasks;
using CalraZo.Base.Model;
using CalraZo.Utils.IO;
using CalraZo.Utils;
using CalraZo.Base.Attributes;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using ContentQuery;
using System.ComponentModel;

namespace CalraZo.QueryReplace.Addin
{
    /// <summary>
    /// Excel条件查询文档
    /// </summary>
    [DocumentUpgradeAttribute(OldTypeNames = new[] { "CalraZo.TaskDocument.ContentQueryDocument" })]
    [DocumentTaskAttribute(Title = "Excel跨文件搜索内容", Icon = "ContentQueryDocument", Id = "C808C81EF7D8", ItemOrder = 1, Name = "ContentQueryDocument",
        Description = "根据属性面板设置的规则跨文件批量搜索数据，"
            + "搜索结果输出为一个工作表。")]
    [DocumentGroup(Group = "批量搜索内容", GroupOrder = 2)]
    public class ContentQueryDocument : SingleFileRuleParamDocument<FileContentQueryParam>
    {
        public override void AddFiles(string[] files, Action<ReportProgress> action)
        {
            List<string> list = new List<string>();
            foreach (var file in files)
            {
                if (IOHelper.IsExcelSaveFile(file))
                {
                    // This suffix is also rejected in AssignIndieParamToTask, so the prepared list
                    // and the task's file list keep the same files.
                    if (file.EndsWith(StringHelper.SpecialFileName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        continue;
                    }
                    list.Add(file);
                }
            }

            this.IndieParam.SourceList = list;
            // FirstCellLabel defaults to "A1" and is also used unconverted when reading each sheet
            // below.
            this.IndieParam.CellLabel = NumberHelper.ExcelAddressLabelToNum(this.FirstCellLabel);
            this.IndieParam.ColumnCount = this.ColumnCount;

            if (action != null)
            {
                // The first report sets the total to twice the file count. The loop then reports
                // 2*i, so with 5 files it shows 2, 4, 6, 8 and 10 of 10.
                action(new ReportProgress(list.Count * 2, "正在准备数据"));
            }
            if (list.Count > 0)
            {
                // A fresh list is made only when files remain, so values from an earlier call are
                // dropped here.
                this.IndieParam.CellValueList = new List<string>(100);

                // AddFiles returns before this work ends, so CellValueList fills in later and
                // action is called from the worker thread.
                Task.Factory.StartNew(() =>
                {
                    int i = 0;
                    // Each file, the first included, is read in the loop below, sheet by sheet.
                    IWorkbook sr;
                    string cellValue;

                    foreach (var file in list)
                    {
                        i++;
                        if (action != null)
                        {
                            action(new ReportProgress(2 * list.Count, 2 * i, "正在准备数据"));
                        }

                        // Every file is opened with the same password from
                        // IndieParam.ExcelOpenPwd.
                        sr = ExcelReaderHelper.OpenExcel(file, this.IndieParam.ExcelOpenPwd);
                        foreach (var item in sr.GetSheetIter())
                        {
                            // An empty WorksheetName, or one ending in "*", selects
                            // GetNotNullCellValueBySheetName. Any other name selects
                            // GetNotNullCellValueByName.
                            cellValue = string.IsNullOrEmpty(this.IndieParam.WorksheetName) ||
                            this.IndieParam.WorksheetName.EndsWith("*") ? ExcelReaderHelper.GetNotNullCellValueBySheetName(item, this.FirstCellLabel) : ExcelReaderHelper.GetNotNullCellValueByName(item, this.FirstCellLabel);
                            // Sheets giving a null or empty value add nothing, so the list may be
                            // shorter than the sheet count.
                            if (!string.IsNullOrEmpty(cellValue))
                            {
                                this.IndieParam.CellValueList.Add(cellValue);
                            }
                        }
                    }

                    if (action != null)
                    {
                        // The final report is on the same scale as the others and shows it full,
                        // so with 5 files it is 10 of 10.
                        action(new ReportProgress(2 * this.IndieParam.SourceList.Count, 2 * this.IndieParam.SourceList.Count));
                    }
                });
            }
            else
            {
                // With no usable file nothing runs in the background, and only the first progress
                // report was sent.
                MessageBox.Show("没有可搜索的并且合法的Excel文件");
            }
        }

        /// <summary>
        /// 搜索的首个单元格地址。
        /// </summary>
        [Browsable(false)]
        public string FirstCellLabel { get; set; } = "A1";

        /// <summary>
        /// 搜索的列数。
        /// </summary>
        [Browsable(false)]
        public int ColumnCount { get; set; }

        /// <summary>
        /// 添加文件时准备的搜索数据。
        /// </summary>
        [Browsable(false)]
        public ContentQueryIndieParam IndieParam { get; } = new ContentQueryIndieParam();

        /// <summary>
        /// 任务只搜索Excel文件（跳过以 SpecialFileName 结尾的结果文件），并取得参数。
        /// </summary>
        private void AssignIndieParamToTask(ContentQueryTask task)
        {
            // Filters the task's files with the same rule AddFiles uses.
            task.SrcFiles = task.SrcFiles.Where(f => IOHelper.IsExcelSaveFile(f) && !f.EndsWith(StringHelper.SpecialFileName, StringComparison.CurrentCultureIgnoreCase)).ToArray();
            task.Param = Param;
        }

        // The task gets the added files, keeping the Excel files that AddFiles also keeps.
        public override IDataAnalysisTask CreateTask(string[] files)
        {
            var task = new ContentQueryTask(this, files);
            // SrcFiles already holds the constructor's files, so the filter in
            // AssignIndieParamToTask acts on them.
            this.AssignIndieParamToTask(task);
            return task;
        }
    }
}
