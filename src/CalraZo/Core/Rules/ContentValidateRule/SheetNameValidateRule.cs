using Newtonsoft.Json;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ContentValidateRule
{
    /// <summary>
    /// 工作表名称验证规则
    /// </summary>
    [DisplayName("工作表名称验证(&N)")]
    [TypeConverter(typeof(ExpandableConverters.ParamExpandableConverter))]
    [JsonObject(MemberSerialization.OptOut)]
    public class SheetNameValidateRule : SheetValidateRule
    {

    }
}
