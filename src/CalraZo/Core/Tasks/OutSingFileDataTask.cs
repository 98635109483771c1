using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core.Rules;
using CalraZo.Core.Rules.ReadDataRules;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Runtime.CompilerServices;
using NPOI.XSSF.UserModel;
using NPOI.SS.Util;
using System.Linq;
using NPOI.HSSF.Util;
using CalraZo.Core.Extensions;

namespace CalraZo.Core.Tasks;

/// <summary>
/// 提供 Excel 格式输出数据的任务。
/// </summary>
public abstract partial class OutSingFileDataTask : DataAnalysisTask, IExcelOutSingFileTask
{
	/// <inheritdoc/>
	public virtual string TargetFile { get; set; }

	/// <summary>
	/// 创建 <see cref="OutSingFileDataTask"/> 类的新实例。
	/// </summary>
	/// <param name="ruleDocument">规则文档。</param>
	/// <param name="srcFiles">一组输入的文件路径。</param>
	protected OutSingFileDataTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
	{
	}

	/// <summary>
	/// 写入规则统计信息。
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="dataList"></param>
	/// <param name="readRuleList"></param>
	/// <param name="attendFieldHeader"></param>
	/// <param name="fontColor"></param>
	/// <param name="borderColor"></param>
	/// <param name="callback"></param>
	/// <returns></returns>
	protected bool WriteReadRuleFile<T>(List<Dictionary<string, object>> dataList, List<T> readRuleList, bool attendFieldHeader, Color? fontColor, Color? borderColor, Func<ReportProgress, bool> callback) where T : ReadRule
	{
		var fieldList = readRuleList.Select(r => new TableFieldInfo { Name = r.FieldName, DescriptionColumn = r.FieldName, HorizontalAlignment = r.HAlignment }).ToList();
		return WriteFile(dataList, fieldList, attendFieldHeader, TargetFile, callback);
	}

	/// <summary>
	/// 输出规则导出器，该方法基于 <see cref="OutputColumnRule"/> 或类似的规则列表进行导出。
	/// </summary>
	/// <typeparam name="T">导出的规则列表类型，该类型必需继承于 <see cref="OutputColumnBaseRule"/>。</typeparam>
	/// <param name="dataList">读取的数据源。</param>
	/// <param name="exportRules">导出的规则集合。</param>
	/// <param name="attendFieldHeader">是否添加表头。</param>
	/// <param name="fontColor">要写入目标文件的颜色。</param>
	/// <param name="borderColor">要写入目标文件的边框颜色。</param>
	/// <param name="callback">进度回调方法。</param>
	/// <returns>如果导出成功则返回 <see langword="true"/> 值，否则返回 <see langword="false"/> 值。</returns>
	protected bool WriteExtractRuleFile<T>(List<Dictionary<string, FieldValue>> dataList, List<T> exportRules, bool attendFieldHeader, Color? fontColor, Color? borderColor, Func<ReportProgress, bool> callback) where T : OutputColumnBaseRule
	{
		var fieldList = CreateFieldListByRuleList(exportRules, attendFieldHeader);

		// 重新过滤数据项，原始解析的数据中有些数据是不需要输出的。
		dataList = dataList.Select(item =>
		{
			// Keys missing from fieldList are dropped before writing. Names are compared
			// case-sensitively here, although the dictionary built next ignores case.
			return item.Where(kv => fieldList.Find(i => i.Name == kv.Key) != null).ToDictionary(kv => kv.Key, kv => kv.Value);
		}).ToList();
		var list = dataList.Select(dict =>
		{
			// Case-insensitive keys let field lookups ignore case. Two keys differing only by case
			// would make Add throw.
			return new Dictionary<string, object>(dict.Count, StringComparer.OrdinalIgnoreCase).Add(item =>
			{
				foreach(var kv in dict)
				{
					// Each FieldValue is unwrapped to its raw value, because WriteFile expects
					// plain objects.
					item.Add(kv.Key, kv.Value.Value);
				}
			});
		})
		.ToList();
		// generatedFile keeps its default of true, so the output name goes through the unique,
		// dated naming path.
		return WriteFile(list, fieldList, attendFieldHeader, TargetFile, callback);
	}

	/// <summary>
	/// 获得安全的目标文件路径。
	/// </summary>
	/// <param name="generatedFile">是否生成了新文件，如果是 <see langword="true"/>，则加上当前日期作为文件后缀。</param>
	/// <returns>如果没有生成新文件，所返回的路径可能和 <see cref="TargetFile"/> 一样。</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected string GetSafeTargetFile(bool generatedFile) => GetSafeTargetFile(TargetFile, generatedFile);
}
