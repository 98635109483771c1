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
    /// 数组文本内容匹配
    /// </summary>
    [TypeConverter(typeof(ParamExpandableConverter))]
    [DisplayName("数组匹配搜索(&A)")]
    [JsonObject]
    public partial class ArrayValueQueryRule : TextContentQueryRule
    {
        /// <summary>
        /// 数组文本匹配
        /// </summary>
        /// <param name="logic">匹配的逻辑</param>
        public ArrayValueQueryRule(QueryRuleLogic logic) : base(logic)
        {
        }

        /// <summary>
        /// 数组文本匹配
        /// </summary>
        public ArrayValueQueryRule()
        {
        }

        /// <summary>
        /// 子规则列表
        /// </summary>
        [JsonProperty(PropertyName = "ChildRules", IsReference = true)]
        [JsonConverter(typeof(CollectionJsonConvert<List<ContentQueryRule>>))]
        [Browsable(false)]
        public override List<ContentQueryRule> ChildRules { get => base.ChildRules; set => base.ChildRules = value; }

        /// <summary>
        /// 忽略大小写
        /// </summary>
        [ObservableProperty]
        [property: PropertyOrder(4)]
        [property: DisplayName("忽略大小写")]
        [property: Description("查找内容时忽略大小写。")]
        [property: Category("查询条件")]
        [property: Browsable(true)]
        [property: DefaultValue(true)]
        [property: JsonProperty(PropertyName = "IgnoreCase")]
        [property: TypeConverter(typeof(CoverOutputConverter))]
        private bool ignoreCase = true;

        /// <summary>
        /// 查询条件
        /// </summary>
        [ObservableProperty]
        [property: PropertyOrder(3)]
        [property: DisplayName("查询条件")]
        [property: Description("表示单个条件匹配时数组中每个元素与内容匹配是采用精确定位还是模糊定位。")]
        [property: Category("查询条件")]
        [property: Browsable(true)]
        [property: DefaultValue(QueryRuleTextCondition.Equal)]
        [property: JsonProperty(PropertyName = "Condition")]
        private QueryRuleTextCondition condition = QueryRuleTextCondition.Equal;

        /// <summary>
        /// 当前需要匹配的规则值列表
        /// </summary>
        [ObservableProperty]
        [property: PropertyOrder(3)]
        [property: DisplayName("待匹配数组")]
        [property: Description("用于搜索匹配的数组文本。")]
        [property: Category("查询条件")]
        [property: Browsable(true)]
        private string[] values = new string[] { };
    }
}
