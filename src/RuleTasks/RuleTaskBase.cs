using CalraZo.Base;
using CalraZo.Core.Params;
using CalraZo.Core.Tasks;
using CalraZo.Utils;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace RuleTasks;

/// <summary>
/// 按规则参数合并文件、输出一个结果文件的任务基类。
/// </summary>
public abstract class RuleTaskBase<T> : ExcelOutSingFileTask<T> where T : FileMergeParam, new()
{
    protected RuleTaskBase(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
    {
    }

    /// <summary>数据起始行（从0开始）：表头结束行之前的行为表头。</summary>
    protected int DataStart => Math.Max(Param.StartRow - 1, 0);

    /// <summary>按结果文件的扩展名新建工作簿。</summary>
    protected IWorkbook NewOutputWorkbook() => FileHelper.GetFileNameExtension(TargetFile) == ".xls" ? new HSSFWorkbook() : new XSSFWorkbook();

    /// <summary>工作表位置所指的工作表，-1 为全部工作表。</summary>
    protected IEnumerable<ISheet> ChosenSheets(IWorkbook book) => ChosenSheets(book, Param.SheetIndex);
}
