using System;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using CalraZo.Core;


namespace CalraZo.Core.Rules.ContentReplaceRules
{
	/// <summary>
	/// 表示日期替换文本替换时仍然保留日期格式的类。
	/// </summary>
	[DisplayName("简单日期内容替换")]
	[JsonObject]
	[TypeConverter(typeof(ParamExpandableConverter))]
	public partial class TextToDateReplaceRule : SimpleReplaceRule<DateTime?>
	{

		/// <summary>
		/// 获取或设置表示查询参数的日期格式。
		/// </summary>
		[property: Browsable(true)]
		[property: PropertyOrder(3)]
		[property: Description("表示进行内容查询时日期匹配比较的取值格式。")]
		[property: DefaultValue(DateTimeMode.YYYYMMDD)]
		[ObservableProperty]
		[property: JsonProperty(PropertyName = "OrgDateFormat")]
		[property: Category("查询参数")]
		[property: DisplayName("替换格式")]
		private DateTimeMode orgDateFormat;

		/// <summary>
		/// 获取或设置需进行内容替换的原始数据内容。
		/// </summary>
		[Browsable(true)]
		[PropertyOrder(3)]
		[Description("需进行内容替换的原始数据内容。")]
		[Category("查询参数")]
		[Editor("System.ComponentModel.Design.DateTimeEditor, System.Windows.Forms.Design, PublicKeyToken=b77a5c561934e089", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
		[DisplayName("查找内容")]
		[JsonProperty(IsReference = true)]
		[TypeConverter(typeof(DateTimeConverter))]
		[DefaultValue(null)]
		public override DateTime? OrgText { get; set; }



		/// <summary>
		/// 获取或设置表示兑换结果的日期格式。
		/// </summary>
		[property: Browsable(true)]
		[property: PropertyOrder(3)]
		[property: Description("表示进行内容替换时日期取值格式。")]
		[property: DisplayName("比较格式")]
		[property: DefaultValue(DateTimeMode.YYYYMMDD)]
		[ObservableProperty]
		[property: JsonProperty(PropertyName = "TargetDateFormat")]
		[property: Category("替换结果")]
		private DateTimeMode targetDateFormat;

		/// <summary>
		/// 获取或设置将原始内容替换的结果。
		/// </summary>
		[Browsable(true)]
		[PropertyOrder(7)]

		[Description("将原始内容替换的结果。")]
		[Editor("System.ComponentModel.Design.DateTimeEditor, System.Windows.Forms.Design, PublicKeyToken=b77a5c561934e089", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
		[Category("替换结果")]
		[DisplayName("替换为")]
		[JsonProperty(IsReference = true)]
		[TypeConverter(typeof(DateTimeConverter))]
		[DefaultValue(null)]
		public override DateTime? Target { get; set; }

	}

}
