using CalraZo.Base;
using CalraZo.Core.Tasks;

namespace RowConvertTasks
{
    /// <summary>
    /// The class body is empty, so all behaviour comes from OutMultiFileDataTask and the listed
    /// interfaces.
    /// </summary>
    internal class RowConvertColumnTask : OutMultiFileDataTask, IExcelOutMultiFileTask, IDataAnalysisTask
    {
        public RowConvertColumnTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
        {
        }

    }
}
