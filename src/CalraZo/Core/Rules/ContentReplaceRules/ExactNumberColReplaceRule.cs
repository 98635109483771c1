using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ContentReplaceRules
{
    /// <summary>
    /// 数值精确替换
    /// </summary>
    [DisplayName("数值内容替换")]
    [TypeConverter(typeof(ExpandableConverters.ParamExpandableConverter))]
    [JsonObject(MemberSerialization.OptOut)]
    public class ExactNumberColReplaceRule : ExactColReplaceRule<double?>
    {
        /// <summary>
        /// 目标值
        /// </summary>
        [PropertyOrder(7)]
        [JsonProperty(IsReference = true)]
        [DisplayName("替换为")]
        [Description("将原始内容替换的结果。")]
        [Browsable(true)]
        [Category("替换结果")]
        [DefaultValue(default(string))]
        public override double? Target { get; set; } = default!;
    }
}
