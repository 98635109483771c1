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
        /// Stays null until the grid editor or JSON assigns a list, so readers must handle null.
        /// Each entry is one digit rule whose value is accumulated into this field.
        /// </summary>
        private List<TableDigitValueExtRule> values;
        /// <summary>
        /// 表格数据规则
        /// </summary>
        [Browsable(true)]
        [Category("取值规则")]
        [PropertyOrder(3)]
        [Editor("CalraZo.Editor.DigitValueDocExtRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Windows.Forms, PublicKeyToken=b77a5c561934e089")]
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
