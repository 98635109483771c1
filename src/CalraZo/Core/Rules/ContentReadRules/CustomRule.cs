using System.Collections.Generic;
using System.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Core;

namespace CalraZo.Core.Rules.ContentReadRules
{
    /// <summary>
    /// 表示用户自定义的规则列表的数据搜索规则。
    /// </summary>
    [DisplayName("自定义读取规则(&C)")]
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    public class CustomRule : RegexReadRule
    {
        /// <summary>
        /// 获取或设置子规则集合。
        /// </summary>
        [Browsable(true)]
        [JsonProperty(IsReference = true)]
        [Editor("CalraZo.Editor.ChildrenReadRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
        [JsonConverter(typeof(CollectionJsonConvert<List<ContentReadRule>>))]
        public override List<ContentReadRule> ChildrenRules { get; set; } = [];

    }
}
