/*
 * Builds one output row per source file, where each file-name output rule yields one column
 * holding part of that file's path, then writes all rows to the target file with columns taken
 * from the same rules.
 */
using CalraZo.Base;
using CalraZo.Core.Params;
using CalraZo.Core.Tasks;
using CalraZo.Base.Model;
using CalraZo.Core;
using CalraZo.Core.Rules.Files;
using NPOI.SS.UserModel;

namespace FileNameExtractTasks
{
    /// <summary>
    /// 每个文件一行：每条文件名截取规则取文件路径的相应部分，以表格列名为表头输出到结果文件。
    /// </summary>
    internal class FileNameExtractTask : ExcelOutSingFileTask<FileNameExtractParam>, IDataAnalysisTask<FileNameExtractParam>, IDataAnalysisTask
    {
        public FileNameExtractTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
        {
        }

        public override bool Start(Func<ReportProgress, bool> callback)
        {
            var rules = Param.FileNameExtractRules ?? [];
            var rows = new List<Dictionary<string, object>>();
            for (int i = 0; i < SrcFiles.Length; i++)
            {
                // Progress is reported per file; a false return from the callback stops the task
                // before anything is written and returns false.
                if (!callback(new ReportProgress(SrcFiles.Length, i + 1, SrcFiles[i]))) return false;
                var file = SrcFiles[i];
                // Only FileNameOutputRule entries count, keyed by FieldName with null turned into
                // an empty key, so two rules with the same key make ToDictionary throw. For
                // C:\a\b.txt, FileName gives b.txt, ExtName .txt, PathName C:\a, and any other
                // mode b.
                rows.Add(rules.OfType<FileNameOutputRule>().ToDictionary(r => r.FieldName ?? string.Empty, r => (object)(r.ExtractMode switch
                {
                    FileNameExtractMode.FullName => Path.GetFullPath(file),
                    FileNameExtractMode.Name or FileNameExtractMode.FileName => Path.GetFileName(file),
                    FileNameExtractMode.ExtName => Path.GetExtension(file),
                    FileNameExtractMode.PathName or FileNameExtractMode.FilePath => Path.GetDirectoryName(Path.GetFullPath(file)),
                    _ => Path.GetFileNameWithoutExtension(file)
                })));
            }
            return WriteFile(rows, CreateFieldListByRuleList(rules, true), true, TargetFile, callback);
        }
    }
}
