/*
 * Holds a compound replacement: a list of content query rules as match conditions, and as its
 * target a list of other replace rules that make up the result. Both lists start empty and are
 * stored as JSON through a custom collection converter. Replaces reads Target with null turned
 * into an empty list, and Providers flattens the providers of every nested rule on top of that.
 * Column holds the cell being worked on and is not saved to JSON; nothing in this class assigns
 * it, so a caller must set it before use.
 */
using Newtonsoft.Json;
using CalraZo.Core.Rules.QueryRules;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CalraZo.Base.Attributes;
using NPOI.SS.UserModel;

namespace CalraZo.Core.Rules.ContentReplaceRules
{
    /// <summary>
    /// 复杂内容替换规则
    /// </summary>
    [DisplayName("复杂内容替换")]
    [TypeConverter(typeof(ExpandableConverters.ParamExpandableConverter))]
    [JsonObject(MemberSerialization.OptOut)]
    public class ConditionReplaceRule : ReplaceRule<List<ReplaceRule>>
    {
        /// <summary>
        /// 获取或设置内容查询规则集合
        /// </summary>
        [PropertyOrder(2)]
        [Browsable(true)]
        [Editor(
            "CalraZo.Editor.QueryRuleCollectionExtEditor, CalraZo.Editor, PublicKeyToken=741841825403d492",
            "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
        [DisplayName("匹配条件")]
        [Category("查询参数")]
        [JsonConverter(typeof(Base.CollectionJsonConvert<List<ContentQueryRule>>))]
        [Description("为当前复杂替换设置内容替换匹配条件，规则列表之间可以相互设置关系进行综合匹配。")]
        public List<ContentQueryRule> QueryRules { get; set; } = [];

        /// <summary>
        /// 目标值
        /// </summary>
        [PropertyOrder(4)]
        [DisplayName("替换结果")]
        [Description("内容替换的结果集合。")]
        [JsonProperty(IsReference = true)]
        [Editor(
            "CalraZo.Editor.ExactColReplaceRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492",
            "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
        [JsonConverter(typeof(Base.CollectionJsonConvert<List<ReplaceRule>>))]
        [DefaultValue("")]
        [Browsable(true)]
        [Category("替换结果")]
        public override List<ReplaceRule> Target { get; set; } = [];

        /// <summary>
        /// 获取当前实例的字符串表示形式
        /// </summary>
        /// <returns>返回当前实例的字符串表示形式</returns>
        [Browsable(false)]
        [JsonIgnore]
        public List<ReplaceRule> Replaces => Target ?? [];

        /// <summary>
        /// 正在替换的单元格，由执行替换的任务设置。
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public ICell Column { get; set; }

        /// <summary>
        /// Builds a new list on each read by joining each nested rule's Providers in list order, so
        /// nested rules with 2 and 3 providers give 5. Because it goes through Replaces, a null
        /// Target yields an empty list.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override List<dynamic> Providers => Replaces.SelectMany(r => r.Providers).ToList();

        public override string ToString()
        {
            // Shows the runtime type's display name, "复杂内容替换" here, and falls back to the type
            // name when no DisplayName attribute is found.
            return (Attribute.GetCustomAttribute(this.GetType(), typeof(DisplayNameAttribute)) as DisplayNameAttribute)?.DisplayName ?? this.GetType().Name;
        }
    }
}
