/*
 * Describes the output column for match results as a rule built on OutputColumnRule. Its only
 * added setting is a column letter, "A" by default. The toolkit turns that field into an
 * observable ColIndex property, which is edited under the match parameters category and serialized
 * as "ColIndex".
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ContentMatchRules
{
    /// <summary>
    /// 匹配结果输出列(&O)
    /// </summary>
    [TypeConverter(typeof(ParamExpandableConverter))]
    [DisplayName("匹配结果输出列(&O)")]
    [JsonObject]
    public partial class MatchOuputColumnRule : OutputColumnRule
    {
        /// <summary>
        /// 返回当前规则的文本表示形式
        /// </summary>
        public override string ToString()
        {
            // The base text is returned unchanged, so ColIndex never appears in the list display
            // and two rules that differ only by column show the same text.
            return base.ToString();
        }

        /// <summary>
        /// 列索引
        /// </summary>
        [ObservableProperty]
        [property: PropertyOrder(4)]
        [property: DisplayName("列索引")]
        [property: Description("用于定位读取工作表数据的列。")]
        [property: Category("匹配参数")]
        [property: Browsable(true)]
        [property: DefaultValue("A")]
        [property: JsonProperty(PropertyName = "ColIndex")]
        private string colIndex = "A";
    }
}
