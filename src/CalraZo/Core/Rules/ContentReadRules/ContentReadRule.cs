/*
 * Abstract base for rules that extract content from text, adding to DataRule one setting that
 * chooses how several match conditions combine. The ObservableProperty generator builds the public
 * MatchRule property from the field, and the attributes show it in the property grid and serialize
 * it to JSON as "MatchRule".
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using CalraZo.Base.Attributes;
using System.ComponentModel;
using Newtonsoft.Json;
using CalraZo.Core;

namespace CalraZo.Core.Rules.ContentReadRules
{
    /// <summary>
    /// 搜索文本内容并返回查找结果的数据搜索规则。
    /// </summary>
    [JsonObject]
    [DisplayName("文本提取内容规则")]
    [TypeConverter(typeof(ParamExpandableConverter))]
    public abstract partial class ContentReadRule : DataRule
    {
        /// <summary>
        /// Lets subclasses be built without arguments; matchRule keeps its field default.
        /// </summary>
        protected ContentReadRule()
        {
        }

        protected ContentReadRule(string name, MatchRuleLogic logic) : base(name)
        {
            // Sets the field rather than the generated property, so no change notification is
            // raised during construction.
            matchRule = logic;
        }

        /// <summary>
        /// 表示进行模式匹配时多个匹配条件组合逻辑。
        /// </summary>
        [property: DisplayName("规则匹配逻辑")]
        [property: DefaultValue(MatchRuleLogic.AllowCurrent)]
        [property: Description("表示多个匹配条件组合时的取值逻辑，取值逻辑为：1、必须满足所有匹配条件，只要有一个不满足就返回空值；2、可以满足到当前规则，后续规则为空，则取当前值。")]
        [property: PropertyOrder(1)]
        [property: JsonProperty(PropertyName = "MatchRule")]
        [property: Browsable(true)]
        [property: Category("匹配规则")]
        [ObservableProperty]
        private MatchRuleLogic matchRule;
    }
}
