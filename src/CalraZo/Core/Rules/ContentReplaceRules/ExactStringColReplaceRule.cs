using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ContentReplaceRules
{
    /// <summary>
    /// 文本精确内容替换
    /// </summary>
    [DisplayName("文本内容替换")]
    [TypeConverter(typeof(ExpandableConverters.ParamExpandableConverter))]
    [JsonObject(MemberSerialization.OptOut)]
    public class ExactStringColReplaceRule : ExactColReplaceRule<string>
    {
        /// <summary>
        /// 目标值
        /// </summary>
        [DefaultValue("")]
        [DisplayName("替换为")]
        [PropertyOrder(7)]
        [Description("将原始内容替换的结果。")]
        [Browsable(true)]
        [JsonProperty(IsReference = true)]
        [Category("替换结果")]
        public override string Target { get; set; } = default!;
    }
}
