/*
 * Serves as the shared base for text-content query rules. It adds a list of child rules, which
 * re-match within the parent rule's results. It also appends that list's count to the rule's
 * display text.
 */
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.QueryRules
{
    /// <summary>
    /// 文字内容匹配
    /// </summary>
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    public abstract class TextContentQueryRule : ContentQueryRule
    {
        /// <summary>
        /// Leaves the match logic at whatever ContentQueryRule sets by default.
        /// </summary>
        protected TextContentQueryRule()
        {
        }

        /// <summary>
        /// Hands the match logic to ContentQueryRule and adds no state of its own.
        /// </summary>
        protected TextContentQueryRule(QueryRuleLogic logic) : base(logic)
        {
        }

        /// <summary>
        /// The list starts empty rather than null. Subclasses override this property with base
        /// accessors to change its attributes while keeping this single backing list.
        /// </summary>
        [JsonConverter(typeof(CollectionJsonConvert<List<ContentQueryRule>>))]
        [DisplayName("子规则列表")]
        [PropertyOrder(2)]
        [Editor("CalraZo.Editor.QueryRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
        [Category("子规则")]
        [Description("为当前规则添加用于匹配的子规则，子规则是在主规则搜索结果的基础上再次进行子规则匹配。")]
        [Browsable(true)]
        public virtual List<ContentQueryRule> ChildRules { get; set; } = [];

        /// <summary>
        /// 列表显示名称
        /// </summary>
        public override string ToString()
        {
            // A rule without a child list, or with an empty one, shows "[Childrens:0]".
            return $"{base.ToString()} And [Childrens:{ChildRules?.Count ?? 0}]";
        }
    }
}
