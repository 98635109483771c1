/*
 * Abstract base that holds the settings used to find a value in a document table. A value is found
 * by table, by exact row and column, or by a row keyword matched exactly or fuzzily with optional
 * case folding. The settings also say where to read after a match and whether to sum several
 * matching rows. Fields tagged ObservableProperty become properties with change notification
 * through the CommunityToolkit source generator, which needs the class to be partial. The three
 * hand-written virtual properties call SetProperty, so subclasses can override them and still
 * raise notifications. The JSON property names fix the saved format.
 */
using Newtonsoft.Json;
using CalraZo.Base;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using ParamConverters;
using CalraZo.Base.Attributes;

namespace CalraZo.Core.Rules.DocDataExtractRules
{
    /// <summary>
    /// 描 述：文本取值列规则
    /// </summary>
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    public abstract partial class TableReadValueRule : OutputColumnBaseRule
    {
        /// <summary>
        /// Starts at 0. Its description says any value below 1 reads from all tables, and that
        /// nested tables cannot be read.
        /// </summary>
        [ObservableProperty]
        [property: DefaultValue(0)]
        [property: Description("用于设置读取数据的表格索引，小于1代表取所有表格，注意：表中表无法读取。")]
        [property: Category("表格参数")]
        [property: DisplayName("表格索引")]
        [property: PropertyOrder(1)]
        [property: JsonProperty(PropertyName = "TableIndex")]
        [property: Browsable(true)]
        private int tableIndex;

        /// <summary>
        /// Counted from 1, so the starting 0 means no column has been chosen yet.
        /// </summary>
        [ObservableProperty]
        [property: DefaultValue(0)]
        [property: Description("设置表格列号用于精确读取表格中指定列，必须指定表格列号，从1开始计数。")]
        [property: Category("精确定位")]
        [property: DisplayName("取值列号")]
        [property: PropertyOrder(2)]
        [property: JsonProperty(PropertyName = "ColIndex")]
        [property: Browsable(true)]
        private int colIndex;

        /// <summary>
        /// Its description says a set row number takes priority over RowKeyword.
        /// </summary>
        [ObservableProperty]
        [property: DefaultValue(0)]
        [property: Description("用于设置读取数据表格行号，如果读取的表格行数固定可以设置此参数。")]
        [property: Category("精确定位")]
        [property: DisplayName("取值行号")]
        [property: PropertyOrder(3)]
        [property: JsonProperty(PropertyName = "RowIndex")]
        [property: Browsable(true)]
        private int rowIndex;

        /// <summary>
        /// Used to find the row only when no row number is set. IsObscure and IgnoreCase control
        /// how it is compared with the cell text.
        /// </summary>
        [ObservableProperty]
        [property: DefaultValue("")]
        [property: Description("用于定位读取表格数据行号的关键字，如果指定了行号，则忽略此参数。")]
        [property: Category("关键字匹配")]
        [property: DisplayName("取值关键字")]
        [property: PropertyOrder(4)]
        [property: JsonProperty(PropertyName = "RowKeyword")]
        [property: Browsable(true)]
        private string rowKeyword;

        /// <summary>
        /// When several rows match the keyword, true sums their values instead of taking one.
        /// </summary>
        [ObservableProperty]
        [property: TypeConverter(typeof(CoverOutputConverter))]
        [property: DefaultValue(false)]
        [property: Description("对于定位读取表格存在多行时是否循环累加数据。")]
        [property: Category("取值参数")]
        [property: DisplayName("是否循环累加")]
        [property: PropertyOrder(6)]
        [property: JsonProperty(PropertyName = "AllowForValue")]
        [property: Browsable(true)]
        private bool allowForValue;
        bool isObscure;

        /// <summary>
        /// Its description says fuzzy matching is ignored when a row and column number are given.
        /// </summary>
        [TypeConverter(typeof(CoverOutputConverter))]
        [DefaultValue(false)]
        [Description("是否启用模糊匹配取值，如果指定了行号、列号则忽略此参数。")]
        [Category("关键字匹配")]
        [DisplayName("模糊匹配")]
        [PropertyOrder(5)]
        [JsonProperty(PropertyName = "IsObscure")]
        [Browsable(true)]
        public virtual bool IsObscure { get => isObscure; set => SetProperty(ref isObscure, value); }
        bool ignoreCase;

        [TypeConverter(typeof(CoverOutputConverter))]
        [DefaultValue(false)]
        [Description("匹配内容时忽略大小写。")]
        [Category("关键字匹配")]
        [DisplayName("忽略大小写")]
        [PropertyOrder(6)]
        [JsonProperty(PropertyName = "IgnoreCase")]
        [Browsable(true)]
        public virtual bool IgnoreCase { get => ignoreCase; set => SetProperty(ref ignoreCase, value); }
        private ValueLocation valueLocation;

        /// <summary>
        /// Chooses the cell to read relative to the matched cell, for example the first cell on its
        /// right.
        /// </summary>
        [DefaultValue(ValueLocation.RightFirstCell)]
        [Description("用于表示匹配成功后取值位置。")]
        [Category("取值参数")]
        [DisplayName("取值位置")]
        [PropertyOrder(11)]
        [JsonProperty(PropertyName = "ValueLocation")]
        [Browsable(true)]
        public virtual ValueLocation ValueLocation { get => valueLocation; set => SetProperty(ref valueLocation, value); }
    }
}
