using System.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using CalraZo.Core;


namespace CalraZo.Core.Rules.ContentReplaceRules
{
    /// <summary>
    /// 表示数值替换文本替换时仍然保留数值格式的类。
    /// </summary>
    [DisplayName("简单数值内容替换")]
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    public class TextToNumberReplaceRule : SimpleReplaceRule<double?>
    {

        /// <summary>
        /// 获取或设置需进行内容替换的原始数据内容。
        /// </summary>
        [Browsable(true)]
        [PropertyOrder(3)]
        [Description("需进行内容替换的原始数据内容。")]
        [Category("查询参数")]
        [DisplayName("查找内容")]
        [JsonProperty(IsReference = true)]
        [TypeConverter(typeof(DoubleConverter))]
        [DefaultValue(null)]
        public override double? OrgText { get; set; }




        /// <summary>
        /// 获取或设置将原始内容替换的结果。
        /// </summary>
        [Browsable(true)]
        [PropertyOrder(7)]

        [Description("将原始内容替换的结果。")]
        [Category("替换结果")]
        [DisplayName("替换为")]
        [JsonProperty(IsReference = true)]
        [TypeConverter(typeof(DoubleConverter))]
        [DefaultValue(null)]
        public override double? Target { get; set; }

    }

}
