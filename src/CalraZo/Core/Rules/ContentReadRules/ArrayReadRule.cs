/*
 * Describes a content read rule whose settings are an array of texts to match, a
 * QueryRuleCondition applied to each element, and a case-sensitivity flag. The attributes on each
 * property set its label, group and order in the property grid and its key in JSON. Condition is
 * generated from its private field by the MVVM toolkit, which is why the class is partial, and
 * that generated property raises change notifications. Values and IgnoreCase are plain
 * field-backed properties that raise none.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using ParamConverters;
using CalraZo.Core.Rules;
using System.ComponentModel;
using CalraZo.Base.Attributes;
using CalraZo.Core;

namespace CalraZo.Core.Rules.ContentReadRules
{
    /// <summary>
    /// 使用数组匹配单元格内容并返回查找结果的数据搜索规则。
    /// </summary>
    [DisplayName("数组内容匹配读取规则(&A)")]
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    public partial class ArrayReadRule : ContentReadRule
    {
        /// <summary>
        /// 是否忽略大小写。
        /// </summary>
        private bool ignoreCase;

        /// <summary>
        /// 用于搜索匹配的数组文本。
        /// </summary>
        private string[] values;

        public ArrayReadRule(string label, MatchRuleLogic logic) : base()
        {
        }

        /// <summary>
        /// Newtonsoft.Json uses this public parameterless constructor when it rebuilds the rule
        /// from JSON.
        /// </summary>
        public ArrayReadRule() : base()
        {
        }

        /// <summary>
        /// 获取或设置内含的数据数组。
        /// </summary>
        /// <value>用于定位的数组。</value>
        [Browsable(true)]
        [PropertyOrder(2)]
        [Description("用于搜索匹配的数组文本。")]
        [JsonProperty(PropertyName = "Values")]
        [Category("匹配条件")]
        [DisplayName("待匹配数组")]
        public string[] Values
        {
            get
            {
                return values;
            }

            set
            {
                // Stores the caller's array reference as is, without copying, so later edits to
                // that array show through here; null is accepted.
                values = value;
            }

        }

        /// <summary>
        /// 获取或设置用于匹配数组中的文本的条件参数。
        /// </summary>
        /// <value>条件参数。</value>
        [property: Browsable(true)]
        [property: PropertyOrder(3)]
        [property: Description("表示单个条件匹配时数组中每个元素与内容匹配是采用精确定位还是模糊定位。")]
        [property: DefaultValue(QueryRuleCondition.Contain)]
        [property: JsonProperty(PropertyName = "Condition")]
        [property: Category("匹配条件")]
        [property: DisplayName("匹配条件")]
        [ObservableProperty]
        private QueryRuleCondition condition;

        /// <summary>
        /// 获取或设置查找内容时是否忽略大小写。
        /// </summary>
        [Browsable(true)]
        [PropertyOrder(4)]
        [Description("查找内容时忽略大小写。")]
        [DefaultValue(false)]
        [JsonProperty(PropertyName = "IgnoreCase")]
        [Category("匹配条件")]
        [DisplayName("忽略大小写")]
        [TypeConverter(typeof(CoverOutputConverter))]
        public virtual bool IgnoreCase
        {
            get
            {
                // The field starts false, in line with the DefaultValue(false) that the grid and
                // serializer are given.
                return ignoreCase;
            }

            set
            {
                ignoreCase = value;
            }

        }
    }
}
