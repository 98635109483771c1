using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System.ComponentModel;
using System.Drawing;

namespace CalraZo.Core.Rules.ContentReplaceRules
{
    /// <summary>
    /// 替换规则基类
    /// </summary>
    [TypeConverter(typeof(ExpandableConverters.ParamExpandableConverter))]
    [JsonObject(MemberSerialization.OptOut)]
    public abstract class ReplaceRule : DataRule
    {
        /// <summary>
        /// 背景颜色
        /// </summary>
        [JsonProperty(PropertyName = "BackgroundColor")]
        [DefaultValue(typeof(Color), "#FFFFFFE0")]
        [Browsable(true)]
        [JsonConverter(typeof(JsonColorConvert))]
        [Editor(
            "System.Drawing.Design.ColorEditor, System.Windows.Forms.Design, PublicKeyToken=b77a5c561934e089",
            "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
        [Category("输出参数")]
        [Description("替换的内容文字的背景颜色。")]
        [DisplayName("背景颜色")]
        [PropertyOrder(9)]
        public virtual Color? BackgroundColor { get; set; } = default!;

        /// <summary>
        /// 规则作用的列位置（从0开始）。
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public int Offset { get; set; }
    }

    /// <summary>
    /// 替换规则基类
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    [TypeConverter(typeof(ExpandableConverters.ParamExpandableConverter))]
    public abstract class ReplaceRule<T> : ReplaceRule
    {
        /// <summary>
        /// 目标值
        /// </summary>
        [DefaultValue("")]
        [DisplayName("替换为")]
        [PropertyOrder(7)]
        [Description("将原始内容替换的结果。")]
        [Category("替换结果")]
        [Browsable(true)]
        [JsonProperty(PropertyName = "Target")]
        public virtual T Target { get; set; } = default!;
    }
}
