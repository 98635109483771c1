/*
 * Copies cell values within rows of each input workbook. In every row of the chosen sheets, from
 * the start row on, each conversion rule whose query rules match has its value column copied into
 * its fill column. The changed workbook is then saved under the source file's name in the output
 * path. Rules run in list order, so a later rule with the same fill column overwrites an earlier
 * one.
 */
using CalraZo.Base;
using CalraZo.Core.Tasks;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Providers;
using NPOI.SS.UserModel;
using CalraZo.Utils.IO;

namespace RowConvertTasks
{
    /// <summary>
    /// Row data to columns: in each row that matches a conversion rule's query rules, the value
    /// of the rule's value column is written into its fill column.
    /// </summary>
    internal class RowConvertColumnTask : OutMultiFileDataTask, IExcelOutMultiFileTask, IDataAnalysisTask
    {
        public RowConvertColumnTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
        {
        }

        public override bool Start(Func<ReportProgress, bool> callback)
        {
            var param = (RowConvertColumnParam)Param;
            for (int i = 0; i < SrcFiles.Length; i++)
            {
                if (!callback(new ReportProgress(SrcFiles.Length, i + 1, SrcFiles[i]))) return false;
                var book = ExcelReaderHelper.OpenExcel(SrcFiles[i]);
                foreach (var row in ChosenSheets(book, param.SheetIndex).SelectMany(sheet => sheet.GetRowIter(Math.Max(param.StartRow - 1, 0))))
                {
                    foreach (var rule in (param.ConvertRules ?? []).Where(rule => RuleMatchHelper.MatchContent(rule.QueryRules ?? [], row)))
                    {
                        var source = row.GetCell(MatchHelper.LetterToNumber(rule.GetValueColIndex));
                        var fillIndex = MatchHelper.LetterToNumber(rule.FillColIndex);
                        // A missing source cell or a negative fill index skips this rule for the
                        // row.
                        if (source == null || fillIndex < 0) continue;
                        var fill = row.GetCell(fillIndex) ?? row.CreateCell(fillIndex);
                        // For formula cells the cached result decides the type, so the fill cell
                        // gets the value and not the formula.
                        var type = source.CellType == CellType.Formula ? source.CachedFormulaResultType : source.CellType;
                        if (type == CellType.Numeric)
                        {
                            fill.SetCellValue(source.NumericCellValue);
                            // Copying the style keeps a date showing as a date instead of its
                            // serial number.
                            if (DateUtil.IsCellDateFormatted(source)) fill.CellStyle = source.CellStyle;
                        }
                        else if (type == CellType.Boolean) fill.SetCellValue(source.BooleanCellValue);
                        else fill.SetCellValue(FieldReadHelper.CellText(source));
                    }
                }
                WriteTargetFile(book, OutputPath(SrcFiles[i], Path.GetFileName(SrcFiles[i])));
            }
            return true;
        }
    }
}
