/*
 * Builds one piece of an output file name per data row. GetValue takes the source file name
 * without its extension when no value column is set, and otherwise reads that row's cell through
 * GetFileFullName; both paths append the separator ExtContent. FilePathType decides whether a
 * cell's text is cut down to its last path segment, and Order is a plain settable value that
 * nothing here reads.
 */
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Core.RuleInterface;
using CommunityToolkit.Mvvm.ComponentModel;
using Newtonsoft.Json;
using System.ComponentModel;
using ExpandableConverters;
using NPOI.SS.UserModel;

namespace CalraZo.Core.Rules;

/// <summary>
/// 文件名输出规则，使用此规则输出数据将使用取值进行命名输出文件。
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[RuleProvider(typeof(FileNameOutputProviders.FileNameOutput))]
[DisplayName("文件名输出规则(&F)")]
[JsonObject]
public partial class FileNameBuildRule : DataRule, IDynamicDataRule
{
	/// <summary>
	/// 创建 <see cref="FileNameBuildRule"/> 类的新实例。
	/// </summary>
	public FileNameBuildRule() : base(nameof(FileNameBuildRule))
	{
	}

	/// <summary>
	/// 用于多个内容之间的分隔符号。
	/// </summary>
	[ObservableProperty]
	[property: Browsable(true)]
	[property: Description("用于多个内容之间的分隔符号。")]
	[property: Category("命名参数")]
	[property: DisplayName("分隔符号")]
	[property: JsonProperty(PropertyName = nameof(ExtContent))]
	[property: DefaultValue("")]
	[property: PropertyOrder(2)]
	private string? extContent;

	/// <summary>
	/// 指定组成文件路径的取值列索引。
	/// </summary>
	[ObservableProperty]
	[property: Browsable(true)]
	[property: Description("指定组成文件路径的取值列索引。")]
	[property: DisplayName("文件名取值列")]
	[property: JsonProperty(PropertyName = nameof(ColIndex))]
	[property: Category("命名参数")]
	[property: DefaultValue("")]
	[property: PropertyOrder(1)]
	private string? colIndex;

	/// <summary>
	/// Only the FileName value changes the result: GetFileFullName then keeps the last path segment
	/// of the cell text, and any other value keeps the text as read.
	/// </summary>
	[ObservableProperty]
	[property: Browsable(true)]
	[property: Category("命名参数")]
	[property: DefaultValue(FilePathMode.FileName)]
	[property: Description("表示该数据是文件名或者路径名。")]
	[property: DisplayName("文件路径类型")]
	[property: JsonProperty(PropertyName = nameof(FilePathType))]
	[property: PropertyOrder(3)]
	private FilePathMode filePathType;

	/// <summary>
	/// 组成文件名时的先后顺序。
	/// </summary>
	[Browsable(false)]
	public int Order { get; set; }

	/// <summary>
	/// 文件名的一部分：设置了取值列时取该行该列的值，否则取源文件名（不含扩展名），再加分隔符号。
	/// </summary>
	public string GetValue(ISheet sheet, int rowIndex, string srcFilePath) =>
		string.IsNullOrWhiteSpace(ColIndex) ? Path.GetFileNameWithoutExtension(srcFilePath) + ExtContent : GetFileFullName(sheet, rowIndex);

	public string GetFileFullName(ISheet sheet, int rowIndex)
	{
		// A missing sheet, row or cell gives an empty string, which still receives the separator;
		// the text is trimmed before use.
		var value = sheet?.GetRow(rowIndex)?.GetCell(Core.Providers.MatchHelper.LetterToNumber(ColIndex))?.ToString()?.Trim() ?? string.Empty;
		// Directories are dropped but the extension stays, so dir\a.xlsx becomes a.xlsx, whereas
		// the source-name branch of GetValue removes the extension.
		if (FilePathType == FilePathMode.FileName) value = Path.GetFileName(value);
		return value + ExtContent;
	}
}
