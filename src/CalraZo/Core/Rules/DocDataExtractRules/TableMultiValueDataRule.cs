using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System.Collections.Generic;
using System.ComponentModel;
using ExpandableConverters;

namespace CalraZo.Core.Rules.DocDataExtractRules
{
    /// <summary>
    /// 描 述：多值累加取值规则
    /// </summary>
    [TypeConverter(typeof(ParamExpandableConverter))]
    [JsonObject]
    [DisplayName("多值累加取数字段(&M)")]
    [RuleProvider(typeof(Ledger.Extract.MultiValues.TableMultiValueProvider))]
    public class TableMultiValueDataRule : ValueDataColumnRule
    {
        /// <summary>
        /// Starts empty until the grid editor or JSON fills or assigns a list.
        /// Each entry is one digit rule whose value is accumulated into this field.
        /// </summary>
        private List<TableDigitValueExtRule> values = [];
        /// <summary>
        /// 表格数据规则
        /// </summary>
        [Browsable(true)]
        [Category("取值规则")]
        [PropertyOrder(3)]
        [Editor("CalraZo.Editor.DigitValueDocExtRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
        [Description("为当前字段配置取值规则。")]
        [DisplayName("取值规则")]
        [JsonConverter(typeof(CollectionJsonConvert<List<TableDigitValueExtRule>>))]
        public List<TableDigitValueExtRule> Values { get => values; set => SetProperty(ref values, value); }

        /// <summary>
        /// The property grid and rule lists show the rule by its Description.
        /// </summary>
        public override string ToString()
        {
            return Description;
        }
    }
}
