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
    /// 表示看一文本是否为身份证信息的的内容搜索规则。
    /// </summary>
    [JsonObject]
    [DisplayName("身份证号码读取规则(&I)")]
    [TypeConverter(typeof(ParamExpandableConverter))]
    public class IdentityCardRule : RegexReadRule
    {

        /// <summary>
        /// 获取或设置读取内容的正则表达式模式。
        /// </summary>
        /// <value>正则表达式模式。</value>
        [JsonProperty(IsReference = true)]
        [Description("可读取内容示例：这是一段包含身份证号码的文本：320582190002144569，请提取出身份证号码。")]
        [PropertyOrder(2)]
        [DisplayName("规则表达式")]
        [Browsable(true)]
        public override string RegexText { get; set; } = @"[1-9]\d{5}(19|20)\d{2}(0[1-9]|1[0-2])(0[1-9]|[1-2][0-9]|3[0-1])\d{3}[0-9Xx]";

        /// <summary>
        /// 获取或设置子规则集合。
        /// </summary>
        [Browsable(true)]
        [JsonProperty(IsReference = true)]
        [Editor("CalraZo.Editor.ChildrenIDCardReadRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
        [JsonConverter(typeof(CollectionJsonConvert<List<ContentReadRule>>))]
        public override List<ContentReadRule> ChildrenRules { get; set; } = [];
    }
}
