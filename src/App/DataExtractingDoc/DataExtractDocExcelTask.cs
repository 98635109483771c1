using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using System;
using NPOI.XWPF.UserModel;

namespace App.DataExtractingDoc
{
    /// <summary>
    /// 批量文件抓取Word数据任务
    /// </summary>
    internal class DataExtractDocExcelTask : CalraZo.Core.Tasks.ExcelOutSingFileTask<DataExtractDocParam>
    {
        public DataExtractDocExcelTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
        {
        }

        /// <summary>
        /// This is the task DataExractWordDocument creates. It is typed on DataExtractDocParam,
        /// kept separate from the Excel parameter type. Each added .docx gives one output row.
        /// </summary>
        public override bool Start(Func<ReportProgress, bool> callback)
        {
            var rules = Param.ValueReadDataRules ?? [];
            var rows = new List<Dictionary<string, FieldValue>>();
            for (int i = 0; i < SrcFiles.Length; i++)
            {
                if (!callback(new ReportProgress(SrcFiles.Length, i + 1, SrcFiles[i]))) return false;
                XWPFDocument document;
                using (var stream = File.OpenRead(SrcFiles[i])) document = new XWPFDocument(stream);
                rows.Add(rules.ToDictionary(r => r.FieldName ?? string.Empty, r => new FieldValue { Value = (object)r.Provider?.ExtractValue(document) }));
            }
            return WriteExtractRuleFile(rows, rules, true, Param.TitleBackgroundColor, Param.ContentBackgroundColor, callback);
        }
    }
}
