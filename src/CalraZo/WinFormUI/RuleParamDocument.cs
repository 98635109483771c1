using CalraZo.Base;
using CalraZo.Base.Model;

namespace CalraZo.WinFormUI;

/// <summary>
/// 规则文档的基类：持有属性面板编辑的参数，并创建任务。
/// </summary>
public abstract class RuleParamDocument<T> : IRuleDocument where T : IOutputParam, new()
{
    /// <summary>Excel文件的扩展名列表。</summary>
    public const string ExcelExtensions = ".xls;.xlsx";

    /// <summary>属性面板编辑的参数。</summary>
    public T Param { get; } = new T();

    IOutputParam IRuleDocument.Param => Param;

    /// <summary>允许添加的文件类型（扩展名列表，以分号分隔）。</summary>
    public virtual string AllowAddFileType => ExcelExtensions;

    /// <summary>添加文件对话框的过滤器。</summary>
    public virtual string AddFileFilter => "Excel文件(*.xls,*.xlsx)|*.xls;*.xlsx";

    /// <summary>输出文件对话框的过滤器。</summary>
    public virtual string OutFileFilter => "Excel文件(*.xlsx)|*.xlsx";

    /// <summary>文档自身的参数检查。</summary>
    protected virtual bool CheckParam() => true;

    /// <summary>检查参数，错误信息交给 error。</summary>
    public bool CheckParam(Action<string> error) => Param.CheckParam(error) && CheckParam();

    /// <summary>添加输入文件时调用。</summary>
    public virtual void AddFiles(string[] files, Action<ReportProgress> action)
    {
    }

    /// <summary>创建任务。</summary>
    public abstract IDataAnalysisTask CreateTask(string[] files);
}

/// <summary>
/// 输出一个结果文件（Param.OutputFile）的规则文档。
/// </summary>
public abstract class SingleFileRuleParamDocument<T> : RuleParamDocument<T> where T : IOutputParam, new()
{
}

/// <summary>
/// 输出到结果文件夹（Param.OutputDir）的规则文档。
/// </summary>
public abstract class MultiFileRuleParamDocument<T> : RuleParamDocument<T> where T : IOutputParam, new()
{
}
