/*
 * Defines the rule for a sequence-number output column. SequenceMode is the only state, and both
 * methods read it. ToString gives a label for a subset of modes. GetSequence turns a 1-based
 * position into text for that mode. Letter and Chinese get no label in ToString and show an empty
 * label, yet GetSequence still formats them like Alpha and Asian.
 */
using CalraZo.Base.Attributes;
using CalraZo.Utils;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using Newtonsoft.Json;
using ExpandableConverters;

namespace CalraZo.Core.Rules;

/// <summary>
/// 该规则用于输出序号列，该类公开的属性仅针对表格导出字段，数据读取的时候忽略。
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[DisplayName("序号列字段(&O)")]
[JsonObject]
public partial class OrderColumnRule : OutputColumnBaseRule
{
	/// <inheridoc/>
	public override string ToString() => $"序号排序：{SequenceMode switch
	{
		SequenceMode.Digit => "数字序号",
		SequenceMode.Alpha => "英文序号",
		SequenceMode.Ordinal => "中文序号",
		SequenceMode.RomanLower or SequenceMode.RomanCapital => "罗马数字",
		SequenceMode.Asian => "中文数字",
		_=> "",
	}}";

	/// <summary>
	/// 表示输出的序号生成模式。
	/// </summary>
	[ObservableProperty]
	[property: Description("表示输出的序号生成模式。")]
	[property: Browsable(true)]
	[property: DefaultValue(SequenceMode.Digit)]
	[property: Category("输出参数")]
	[property: DisplayName("序列类型")]
	[property: JsonProperty(PropertyName = "SequenceMode")]
	[property:PropertyOrder(7)]
	private SequenceMode sequenceMode;

	/// <summary>
	/// 第 number 个（从1开始）序号：数字 1、字母 A…Z、AA，中文 一、第一，罗马数字 i/I。
	/// </summary>
	public string GetSequence(int number)
	{
		// Values under 10 are looked up directly, 10–19 become 十 plus the units digit, and 20–99
		// become tens, 十, units. For example, 35 gives 三十五 and 10 gives 十. From 100 upward the
		// Arabic digits are returned.
		static string Chinese(int n) => n switch
		{
			< 10 => "〇一二三四五六七八九"[n].ToString(),
			< 20 => "十" + (n % 10 == 0 ? "" : Chinese(n % 10)),
			< 100 => Chinese(n / 10) + "十" + (n % 10 == 0 ? "" : Chinese(n % 10)),
			_ => n.ToString()
		};
		// Counts in base 26 with no zero digit, so 1 gives A, 26 gives Z and 27 gives AA. Zero or
		// less gives an empty string.
		static string Letters(int n) => n <= 0 ? "" : Letters((n - 1) / 26) + (char)('A' + (n - 1) % 26);
		// Subtracts each value greedily from largest to smallest, so 14 gives X then IV, which is
		// XIV. Zero gives an empty string.
		static string Roman(int n) => string.Concat(new[] { (1000, "M"), (900, "CM"), (500, "D"), (400, "CD"), (100, "C"), (90, "XC"), (50, "L"), (40, "XL"), (10, "X"), (9, "IX"), (5, "V"), (4, "IV"), (1, "I") }
			.SelectMany(r => { var count = n / r.Item1; n %= r.Item1; return Enumerable.Repeat(r.Item2, count); }));
		// Any mode not listed here, Digit included, gives the plain decimal number.
		return SequenceMode switch
		{
			SequenceMode.Letter or SequenceMode.Alpha => Letters(number),
			SequenceMode.Chinese or SequenceMode.Asian => Chinese(number),
			SequenceMode.Ordinal => "第" + Chinese(number),
			SequenceMode.RomanLower => Roman(number).ToLowerInvariant(),
			SequenceMode.RomanCapital => Roman(number),
			_ => number.ToString()
		};
	}
}
