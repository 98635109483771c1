using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ContentValidateRule
{
    /// <summary>
    /// 工作表验证规则
    /// </summary>
    [TypeConverter(typeof(ExpandableConverters.ParamExpandableConverter))]
    [JsonObject(MemberSerialization.OptOut)]
    public abstract class SheetValidateRule : ValidateRule
    {
        /// <summary>
        /// 验证当前工作薄中必须包含的工作表名称
        /// </summary>
        [Category("查询条件")]
        [JsonProperty(PropertyName = "SheetNames")]
        [Browsable(true)]
        [PropertyOrder(2)]
        [DisplayName("表名清单")]
        [Description("用于验证工作簿中必须存在的表名数组。")]
        public virtual string[] SheetNames { get; set; } = default!;
    }
}
