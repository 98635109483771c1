/*
 * Rule for reading one number from a .docx table cell, and the entry type of
 * TableMultiValueDataRule.Values. It keeps the table-locating, precision and factor settings it
 * inherits, hides the field name and alignment from the property grid, and reports a fixed number
 * column type.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using ExpandableConverters;
using CalraZo.Base;

namespace CalraZo.Core.Rules.DocDataExtractRules
{
    /// <summary>
    /// 描 述：数字取值列规则
    /// </summary>
    [JsonObject]
    [DisplayName("数值取值字段")]
    [TypeConverter(typeof(ParamExpandableConverter))]
    [Base.Attributes.RuleProvider(typeof(Ledger.Extract.Tables.TableDigitValueProvider))]
    public class TableDigitValueExtRule : TableDigitValueRule
    {
        [JsonProperty(IsReference = true)]
        [Browsable(false)]
        public override string FieldName { get => fieldName; set => SetProperty(ref fieldName, value); }
        [Browsable(false)]
        [JsonProperty(IsReference = true)]
        private HAlignment alignment;

        public override HAlignment HAlignment { get => alignment; set => SetProperty(ref alignment, value); }
        /// <summary>
        /// This rule always reports Number. The property is virtual so a subclass can report
        /// another column type, and JsonIgnore keeps it out of the saved rule.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public virtual ColumnFieldType Type => ColumnFieldType.Number;

        [Browsable(false)]
        [JsonIgnore]
        public string DocType => ".docx";

        public override string ToString()
        {
            return Description;
        }

        public TableDigitValueExtRule()
        {
        }
    }
}
