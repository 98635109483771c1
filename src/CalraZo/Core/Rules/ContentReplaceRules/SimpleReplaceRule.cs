using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ContentReplaceRules
{
    /// <summary>
    /// 常规替换规则
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    [TypeConverter(typeof(ExpandableConverters.ParamExpandableConverter))]
    public class SimpleReplaceRule<T> : ReplaceRule<T>
    {
        /// <summary>
        /// 原始值
        /// </summary>
        [PropertyOrder(3)]
        [JsonProperty(PropertyName = "OrgText")]
        [Browsable(true)]
        [Category("查询参数")]
        [DisplayName("查找内容")]
        [DefaultValue("")]
        [Description("需进行内容替换的原始数据内容。")]
        public virtual T OrgText { get; set; } = default!;
    }
}
