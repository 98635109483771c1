using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.QueryRules
{
    /// <summary>
    /// 数值内容匹配
    /// </summary>
    /// <typeparam name="T">值类型</typeparam>
    [TypeConverter(typeof(ParamExpandableConverter))]
    [JsonObject]
    public abstract partial class ValueContentQueryRule<T> : ContentQueryRule
    {
        /// <summary>
        /// 查询值
        /// </summary>
        [PropertyOrder(6)]
        [DisplayName("查询内容")]
        [Description("用于查询搜索匹配的内容。")]
        [Category("查询条件")]
        [Browsable(true)]
        [DefaultValue(null)]
        [JsonProperty(PropertyName = "Value")]
        public virtual T Value { get; set; }

        /// <summary>
        /// 查询条件
        /// </summary>
        [ObservableProperty]
        [property: PropertyOrder(3)]
        [property: DisplayName("查询条件")]
        [property: Description("表示单个条件匹配时是采用精确定位还是模糊定位。")]
        [property: Category("查询条件")]
        [property: Browsable(true)]
        [property: DefaultValue(QueryRuleValueCondition.Equal)]
        [property: JsonProperty(PropertyName = "Condition")]
        private QueryRuleValueCondition condition = QueryRuleValueCondition.Equal;
    }
}
