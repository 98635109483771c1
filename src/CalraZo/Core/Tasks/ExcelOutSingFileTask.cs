/*
 * Base for Excel tasks that write a single output file: it holds the typed Param, resolves
 * TargetFile, and has WriteTargetFile(book) save a workbook to that resolved path.
 */
using CalraZo.Base;
using CalraZo.Core.ParamInterface;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System.Data.Common;
using System.Runtime.CompilerServices;
using NPOI.HPSF;

namespace CalraZo.Core.Tasks;

/// <summary>
/// 处理单一输出的Excel任务
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class ExcelOutSingFileTask<T> : OutSingFileDataTask, IDataAnalysisTask<T>
	where T : IOutputParam, new()
{
	/// <inheridoc/>
	public T Param { get; set; }

	/// <inheritdoc/>
	public override string TargetFile
	{
		// If base.TargetFile is null, the path comes from Param's OutputFile, but only when Param
		// implements ISingleFileOutputParam; otherwise the result is null.
		get => base.TargetFile ?? (Param as ISingleFileOutputParam)?.OutputFile;
		// Setting a value writes only the base property, and Param's OutputFile is left unchanged.
		set => base.TargetFile = value;
	}

	/// <summary>
	/// 创建 <see cref="ExcelOutSingFileTask{T}"/> 类的新实例。
	/// </summary>
	/// <param name="ruleDocument">规则文档。</param>
	/// <param name="srcFiles">一组输入的文件路径。</param>
	protected ExcelOutSingFileTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
	{
	}

	/// <inheridoc/>
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected virtual void WriteTargetFile(IWorkbook book) => WriteTargetFile(book, TargetFile);
}
