using Newtonsoft.Json;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ContentValidateRule
{
    /// <summary>
    /// 工作簿内容非空验证规则
    /// </summary>
    [DisplayName("工作簿内容非空验证(&W)")]
    [TypeConverter(typeof(ExpandableConverters.ParamExpandableConverter))]
    [JsonObject(MemberSerialization.OptOut)]
    public class NotNullWorkbookValidateRule : ValidateRule
    {
        /// <inheritdoc/>
        [JsonProperty(IsReference = true)]
        [DefaultValue(true)]
        public override bool IsBreak { get; set; } = true;
    }
}
