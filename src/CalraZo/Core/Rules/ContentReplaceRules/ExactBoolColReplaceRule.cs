using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ContentReplaceRules
{
    /// <summary>
    /// 布尔值内容精确替换
    /// </summary>
    [DisplayName("布尔值内容替换")]
    [TypeConverter(typeof(ExpandableConverters.ParamExpandableConverter))]
    [JsonObject(MemberSerialization.OptOut)]
    public class ExactBoolColReplaceRule : ExactColReplaceRule<bool?>
    {
        /// <inheritdoc/>
        [DefaultValue("")]
        [JsonProperty(IsReference = true)]
        [Browsable(true)]
        [Category("替换结果")]
        [TypeConverter(typeof(ParamConverters.CoverOutputConverter))]
        [Description("将原始内容替换的结果。")]
        [PropertyOrder(7)]
        [DisplayName("替换为")]
        public override bool? Target { get; set; } = default!;
    }
}
