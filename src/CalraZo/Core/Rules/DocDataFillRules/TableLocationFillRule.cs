/*
 * Fill rule that writes a value into a document table cell. The cell is found either by a fixed
 * row and column or by matching a row keyword, with settings for which table to use and where,
 * relative to the match, the value goes. The column and row numbers are nullable, so an unset
 * position stays null and is never confused with a real number. The class only adds settings.
 * Every field becomes a generated observable property that the property grid edits and JSON saves
 * under the names given.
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
    /// 描 述：表格字段定位填充规则
    /// </summary>
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    [DisplayName("表格字段定位填充(&L)")]
    public partial class TableLocationFillRule : DocDataFillRule
    {
        public TableLocationFillRule()
        {
        }
        /// <summary>
        /// Its description says any value below 1 targets all tables instead of a single one.
        /// </summary>
        [ObservableProperty]
        [property: DefaultValue(1)]
        [property: DisplayName("表格索引")]
        [property: PropertyOrder(5)]
        [property: Category("填充表格")]
        [property: JsonProperty(PropertyName = "TableIndex")]
        [property: Browsable(true)]
        [property: Description("用于设置的表格索引，小于1代表取所有表格。")]
        private int tableIndex;

        /// <summary>
        /// Chooses the cell that receives the value relative to the matched cell, for example the
        /// first cell on its right.
        /// </summary>
        [ObservableProperty]
        [property: DefaultValue(ValueLocation.RightFirstCell)]
        [property: Description("用于表示匹配成功后值的填充位置。")]
        [property: Category("填充表格")]
        [property: DisplayName("值填充位置")]
        [property: PropertyOrder(6)]
        [property: JsonProperty(PropertyName = "ValueLocation")]
        [property: Browsable(true)]
        private ValueLocation valueLocation;
        /// <summary>
        /// 精确定位所属列索引
        /// </summary>
        [ObservableProperty]
        [property: DefaultValue(null)]
        [property: Category("精确定位填充")]
        [property: Description("设置表格列号用于精确填充表格中指定列，从1开始计数。")]
        [property: DisplayName("填充列号")]
        [property: PropertyOrder(7)]
        [property: JsonProperty(PropertyName = "ColIndex")]
        [property: Browsable(true)]
        private int? colIndex;
        /// <summary>
        /// 精确定位所属行索引
        /// </summary>
        [ObservableProperty]
        [property: DefaultValue(null)]
        [property: Description("用于设置填充数据表格行号，如果填充的表格行数固定可以设置此参数。")]
        [property: Category("精确定位填充")]
        [property: DisplayName("填充行号")]
        [property: PropertyOrder(8)]
        [property: JsonProperty(PropertyName = "RowIndex")]
        [property: Browsable(true)]
        private int? rowIndex;

        /// <summary>
        /// Its description says this is used only when no row number is set. A row whose text
        /// matches it becomes the target row.
        /// </summary>
        [ObservableProperty]
        [property: DefaultValue("")]
        [property: Description("用于定位填充表格数据行号的关键字，如果指定了行号，则忽略此参数。")]
        [property: DisplayName("关键字")]
        [property: PropertyOrder(8)]
        [property: Category("关键字匹配填充")]
        [property: JsonProperty(PropertyName = "RowKeyword")]
        [property: Browsable(true)]
        private string rowKeyword;

        /// <summary>
        /// Applies to comparing RowKeyword with cell text. When it is false, the comparison is
        /// case-sensitive.
        /// </summary>
        [ObservableProperty]
        [property: TypeConverter(typeof(CoverOutputConverter))]
        [property: DefaultValue(false)]
        [property: Description("匹配内容时忽略大小写。")]
        [property: Category("关键字匹配填充")]
        [property: DisplayName("忽略大小写")]
        [property: PropertyOrder(11)]
        [property: JsonProperty(PropertyName = "IgnoreCase")]
        [property: Browsable(true)]
        private bool ignoreCase;
    }
}
