/*
 * Describes the output column for source-table data as a rule built on OutputColumnRule. Its
 * settings match those of the match-result output column: one column letter, "A" by default,
 * exposed as an observable ColIndex and serialized as "ColIndex". Only the type and its display
 * name tell the two apart.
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
    /// 源表数据输出列(&S)
    /// </summary>
    [TypeConverter(typeof(ParamExpandableConverter))]
    [DisplayName("源表数据输出列(&S)")]
    [JsonObject]
    public partial class OuputOrgColumnRule : OutputColumnRule
    {
        /// <summary>
        /// 返回当前规则的文本表示形式
        /// </summary>
        public override string ToString()
        {
            // The base text is returned as is, so ColIndex plays no part in how the rule is
            // listed.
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
