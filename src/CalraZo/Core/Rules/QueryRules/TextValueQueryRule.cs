/*
 * Describes a plain-text query rule. It holds query text (empty by default), a Condition (Contain
 * by default) and an IgnoreCase flag (true by default). The child-rule list is still serialized
 * but is hidden from the property grid here. The two-argument constructor sets the match logic and
 * condition; the parameterless one keeps every default.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using ParamConverters;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.QueryRules
{
    /// <summary>
    /// 文本内容匹配
    /// </summary>
    [TypeConverter(typeof(ParamExpandableConverter))]
    [DisplayName("普通文本搜索(&T)")]
    [JsonObject]
    public partial class TextValueQueryRule : TextContentQueryRule
    {
        /// <summary>
        /// 文本匹配构造函数
        /// </summary>
        /// <param name="logic">匹配的条件</param>
        /// <param name="condition">标识类型</param>
        public TextValueQueryRule(QueryRuleLogic logic, QueryRuleTextCondition condition) : base(logic)
        {
            // Setting the generated property rather than the field lets the toolkit raise change
            // notification when the value differs. For example, passing
            // QueryRuleTextCondition.Equal leaves Condition at Equal, Value at "" and IgnoreCase
            // at true.
            Condition = condition;
        }

        /// <summary>
        /// 文本匹配构造函数
        /// </summary>
        public TextValueQueryRule()
        {
        }

        /// <summary>
        /// 忽略大小写
        /// </summary>
        [PropertyOrder(4)]
        [DisplayName("忽略大小写")]
        [Description("查找内容时忽略大小写。")]
        [Category("查询条件")]
        [Browsable(true)]
        [DefaultValue(true)]
        [JsonProperty(PropertyName = "IgnoreCase")]
        [TypeConverter(typeof(CoverOutputConverter))]
        public virtual bool IgnoreCase { get; set; } = true;

        /// <summary>
        /// 子规则列表
        /// </summary>
        [JsonProperty(PropertyName = "ChildRules", IsReference = true)]
        [JsonConverter(typeof(CollectionJsonConvert<List<ContentQueryRule>>))]
        [Browsable(false)]
        public override List<ContentQueryRule> ChildRules { get => base.ChildRules; set => base.ChildRules = value; }

        /// <summary>
        /// 查询内容
        /// </summary>
        [ObservableProperty]
        [property: PropertyOrder(6)]
        [property: DisplayName("查询内容")]
        [property: Description("用于查询搜索匹配的内容。")]
        [property: Category("查询条件")]
        [property: Browsable(true)]
        [property: DefaultValue("")]
        [property: JsonProperty(PropertyName = "Value")]
        private string _value = "";

        /// <summary>
        /// 查询条件
        /// </summary>
        [ObservableProperty]
        [property: PropertyOrder(3)]
        [property: DisplayName("查询条件")]
        [property: Description("表示单个条件匹配时是采用精确定位还是模糊定位。")]
        [property: Category("查询条件")]
        [property: Browsable(true)]
        [property: DefaultValue(QueryRuleTextCondition.Contain)]
        [property: JsonProperty(PropertyName = "Condition")]
        private QueryRuleTextCondition condition = QueryRuleTextCondition.Contain;
    }
}
