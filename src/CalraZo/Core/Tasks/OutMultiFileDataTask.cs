using CalraZo.Base;
using CalraZo.Base.Model;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.XWPF.UserModel;
using System;
using System.Data.Common;
using CalraZo.Core.ParamInterface;

namespace CalraZo.Core.Tasks;

/// <summary>
/// 使用稿件输出数据的任务
/// </summary>
public abstract class OutMultiFileDataTask : DataAnalysisTask, IExcelOutMultiFileTask
{
	private string? outDir;

	/// <inheritdoc/>
	public string? OutDir
	{
		get => outDir ?? (Param as IMultiFileOutputParam)?.OutputDir;
		set => outDir = value;
	}

	/// <summary>
	/// 任务的参数。
	/// </summary>
	public IOutputParam Param { get; set; }

	/// <summary>
	/// 创建 <see cref="OutMultiFileDataTask"/> 类的新实例。
	/// </summary>
	/// <param name="ruleDocument">规则文档。</param>
	/// <param name="srcFiles">一组输入的文件路径。</param>
	protected OutMultiFileDataTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
	{
	}

	/// <inheridoc/>
	public override bool Start(Func<ReportProgress, bool> callback) => true;

	/// <summary>
	/// 成果文件路径：成果输出文件夹（未设置时为源文件所在文件夹）中的 fileName。
	/// </summary>
	protected string OutputPath(string srcFile, string fileName) => System.IO.Path.Combine(OutDir ?? System.IO.Path.GetDirectoryName(srcFile), fileName);
}

/// <inheridoc cref="OutMultiFileDataTask{T}"/>
public abstract class OutMultiFileDataTask<T> : OutMultiFileDataTask, IDataAnalysisTask<T>
	where T : IOutputParam, new()
{
	/// <inheridoc/>
	public new T Param
	{
		get => (T)base.Param;
		set => base.Param = value;
	}

	/// <summary>
	/// 创建 <see cref="OutMultiFileDataTask{T}"/> 类的新实例。
	/// </summary>
	/// <param name="ruleDocument">规则文档。</param>
	/// <param name="srcFiles">一组输入的文件路径。</param>
	protected OutMultiFileDataTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
	{
	}

	/// <inheridoc/>
	public override bool Start(Func<ReportProgress, bool> callback)
	{
		// This does nothing and reports success; concrete tasks override Start to do the work.
		return true;
	}
}
