/*
 * Fill rule that finds a given text in the template and replaces it with the value from the source
 * column named by the base class. Case can optionally be ignored when searching.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using ParamConverters;
using CalraZo.Base.Attributes;

namespace CalraZo.Core.Rules.DocDataFillRules
{
    /// <summary>
    /// 描 述：模板内容替换信息规则
    /// </summary>  
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    [DisplayName("内容替换填充(&R)")]
    public partial class TemplateReplaceFillRule : DocDataFillRule
    {
        /// <summary>
        /// Affects only the search for OrgText, not the inserted value.
        /// </summary>
        [ObservableProperty]
        [property: DefaultValue(false)]
        [property: Description("查找内容时忽略大小写。")]
        [property: Category("填充参数")]
        [property: DisplayName("忽略大小写")]
        [property: PropertyOrder(4)]
        [property: JsonProperty(PropertyName = "IgnoreCase")]
        [property: Browsable(true)]
        [property: TypeConverter(typeof(CoverOutputConverter))]
        private bool ignoreCase;

        /// <summary>
        /// The generator drops the leading underscore, so the property is OrgText, the same name
        /// the JSON uses.
        /// </summary>
        [ObservableProperty]
        [property: DefaultValue("")]
        [property: Description("需进行内容替换的原始数据内容。")]
        [property: DisplayName("待替换内容")]
        [property: PropertyOrder(3)]
        [property: Category("填充参数")]
        [property: Browsable(true)]
        [property: JsonProperty(PropertyName = "OrgText")]
        public string _orgText;


        public TemplateReplaceFillRule()
        {
        }
    }
}
