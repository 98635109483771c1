/*
 * Reads a source and a target path from each row of the chosen sheet in every input workbook,
 * copies or moves that file, and records both paths with a status text. Rows from all workbooks go
 * into one result file. ReadPath builds the paths and Process does the file work, catching its own
 * errors so the loop goes on.
 */
using CalraZo.Base;
using CalraZo.Core.Params;
using CalraZo.Core.Tasks;
using CalraZo.Base.Model;
using CalraZo.Core;
using CalraZo.Core.Rules.Files;
using NPOI.SS.UserModel;
using CalraZo.Utils.IO;

namespace FileOperationTasks
{
    /// <summary>
    /// 按Excel文件中每行的源文件名与目标文件名规则复制或移动文件，每个文件的操作结果输出到结果文件。
    /// </summary>
    internal class FileOperationOutputTask : ExcelOutSingFileTask<FileOperationParam>, IDataAnalysisTask<FileOperationParam>, IDataAnalysisTask
    {
        public FileOperationOutputTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
        {
        }

        public override bool Start(Func<ReportProgress, bool> callback)
        {
            var rows = new List<Dictionary<string, object>>();
            for (int f = 0; f < SrcFiles.Length; f++)
            {
                if (!callback(new ReportProgress(SrcFiles.Length, f + 1, SrcFiles[f]))) return false;
                var sheet = ExcelReaderHelper.OpenExcel(SrcFiles[f]).GetSheetAt(Param.SheetIndex);
                // StartRow is clamped, so 0 and 1 both begin at the first row.
                foreach (var row in sheet.GetRowIter(Math.Max(Param.StartRow - 1, 0)))
                {
                    var source = ReadPath(Param.SrcFileReadRules, row);
                    var target = ReadPath(Param.TargetFileReadRules, row);
                    // A row is skipped only when both paths are blank; a row with just one of them
                    // still gets a status.
                    if (string.IsNullOrWhiteSpace(source) && string.IsNullOrWhiteSpace(target)) continue;
                    rows.Add(new Dictionary<string, object> { ["源文件"] = source, ["目标文件"] = target, ["状态"] = Process(source, target) });
                }
            }
            return WriteFile(rows, null, true, TargetFile, callback);
        }

        /// <summary>
        /// 各规则读取的文件名或路径依次组合，扩展名规则读取的扩展名加在最后。
        /// </summary>
        private static string ReadPath(List<FileNameInputRule> rules, IRow row)
        {
            // Each rule's provider gets the row and the rule's position. Blank non-extension parts
            // are dropped, and extension values are appended with no separator, so D:\out, report
            // and .pdf give D:\out\report.pdf.
            var parts = (rules ?? []).Select((rule, i) => (rule, value: (string)rule.Provider?.ExtractValue(row, i))).ToList();
            var path = parts.Where(p => p.rule.FilePathType != FilePathType.ExtName && !string.IsNullOrWhiteSpace(p.value))
                .Aggregate(string.Empty, (current, p) => Path.Combine(current, p.value));
            return path + string.Concat(parts.Where(p => p.rule.FilePathType == FilePathType.ExtName).Select(p => p.value));
        }

        private string Process(string source, string target)
        {
            try
            {
                if (!File.Exists(source)) return "源文件不存在";
                var dir = Path.GetDirectoryName(Path.GetFullPath(target));
                Directory.CreateDirectory(dir);
                // Cut uses File.Move, which fails if the target exists, while Copy overwrites it.
                if (Param.OperationMode == FileProcessMode.Cut) File.Move(source, target);
                else File.Copy(source, target, true);
                return "成功";
            }
            catch (Exception e)
            {
                // Any exception, including one thrown for an empty target path, becomes the row's
                // status text.
                return e.Message;
            }
        }
    }
}
