/*
 * Describes a text-to-text replace rule that adds two search flags, IgnoreCase and FuzzyMatching,
 * to the original text and target inherited from SimpleReplaceRule<string>. OrgText is overridden
 * only to carry property-grid and JSON attributes. Its DefaultValue of an empty string tells the
 * grid and serializer what counts as the default, while the auto-property itself starts null until
 * it is set. Neither flag raises a change notification when assigned.
 */
using System.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using ParamConverters;
using CalraZo.Base.Attributes;
using CalraZo.Core;

namespace CalraZo.Core.Rules.ContentReplaceRules
{
    /// <summary>
    /// 表示文本替换文本替换时仍然保留文本格式的类。
    /// </summary>
    [DisplayName("简单文本内容替换")]
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    public class TextToTextReplaceRule : SimpleReplaceRule<string>
    {

        /// <summary>
        /// 是否忽略大小写查找内容。
        /// </summary>
        private bool ignoreCase;

        /// <summary>
        /// 获取或设置查找内容时是否忽略大小写。
        /// </summary>
        [Browsable(true)]
        [PropertyOrder(4)]
        [Description("查找内容时忽略大小写。")]
        [DefaultValue(false)]
        [JsonProperty(PropertyName = "IgnoreCase")]
        [Category("查询参数")]
        [DisplayName("忽略大小写")]
        [TypeConverter(typeof(CoverOutputConverter))]
        public virtual bool IgnoreCase
        {
            get
            {
                // Starts false, in line with DefaultValue(false).
                return ignoreCase;
            }

            set
            {
                ignoreCase = value;
            }

        }

        /// <summary>
        /// 获取或设置需进行内容替换的原始数据内容。
        /// </summary>
        [Browsable(true)]
        [PropertyOrder(3)]

        [Description("需进行内容替换的原始数据内容。")]
        [Category("查询参数")]
        [DisplayName("查找内容")]
        [JsonProperty(IsReference = true)]
        [DefaultValue("")]
        public override string OrgText { get; set; }

        /// <summary>
        /// 是否模糊匹配。
        /// </summary>
        private bool fuzzyMatching = true;

        /// <summary>
        /// 获取或设置是否模糊查找内容。
        /// </summary>
        [Browsable(true)]
        [PropertyOrder(4)]
        [Description("查找内容时是模糊匹配单元格，否则精确匹配单元格内容。")]
        [DefaultValue(true)]
        [JsonProperty(PropertyName = "FuzzyMatching")]
        [Category("查询参数")]
        [DisplayName("模糊匹配")]
        [TypeConverter(typeof(CoverOutputConverter))]
        public virtual bool FuzzyMatching
        {
            // The backing field starts true on construction, as the DefaultValue attribute
            // tells the property grid and serializer.
            get
            {
                return fuzzyMatching;
            }

            // Virtual, so a derived rule can override both accessors; this setter stores the value
            // directly with no notification.
            set
            {
                fuzzyMatching = value;
            }

        }
    }

}
