/*
 * Abstract base for output parameters. The MVVM toolkit turns the annotated fields into observable
 * ParamRemark and CoverOutputFile properties, and their attributes set the property-grid grouping,
 * order and labels and the JSON names. FilePath stays out of both the grid and the JSON.
 * Subclasses supply the description and the validation, and CoverOutputConverter shows the
 * overwrite flag as a two-entry list.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ParamConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System.ComponentModel;
using ExpandableConverters;
namespace CalraZo.Core.ParamInterface
{
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    public abstract partial class OutputParam : MetaDataEntity,IOutputParam
    {
        [property: Category("功能描述")]
        [ObservableProperty]
        [property: JsonProperty(PropertyName = "ParamRemark")]
        [property: Browsable(true)]
        [property: Description("用于描述参数主要功能，在模板管理中用于模板文件名。")]
        [property: PropertyOrder(2)]
        [property: DisplayName("参数描述")]
        [property: DefaultValue("")]
        private string _paramRemark;
        public abstract string GetDescription();

        /// <summary>
        /// 当前处理的文件路径。
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public string FilePath { get; set; }
        /// <summary>
        /// Implementations report each problem as text through action and return false;
        /// SingleFileOutputQueryParam does this when no output file is set.
        /// </summary>
        public abstract bool CheckParam(Action<string> action);

        /// <summary>
        /// The initializer and DefaultValue both say true, so a new instance starts at the value
        /// the grid treats as default.
        /// </summary>
        [property: JsonProperty(PropertyName = "CoverOutputFile")]
        [property: Category("输出参数")]
        [ObservableProperty]
        [property: TypeConverter(typeof(CoverOutputConverter))]
        [property: DefaultValue(true)]
        [property: Browsable(true)]
        [property: Description("当输出的成果文件已存在时，是否覆盖原文件。")]
        [property: PropertyOrder(12)]
        [property: DisplayName("覆盖输出文件")]
        private bool _coverOutputFile = true;
    }
}

namespace ParamConverters
{
    internal class CoverOutputConverter : TypeConverter
    {
        /// <summary>
        /// Shared by all instances and built on the first GetStandardValues call.
        /// </summary>
        private static volatile StandardValuesCollection _standardValues;
        public CoverOutputConverter()
        {
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || sourceType == typeof(bool);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return _standardValues ??= new StandardValuesCollection(new[] { true, false });
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // A bool becomes "是" or "否" for display; any other value or target type goes to the
            // base converter.
            return destinationType == typeof(string) && value is bool flag ? (flag ? "是" : "否") : base.ConvertTo(context, culture, value, destinationType);
        }
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // A trimmed "是" gives true, otherwise bool.TryParse decides, so "True" gives true
            // while "否" or "abc" give false; non-string input such as a bool comes back unchanged.
            return value is string text ? text.Trim() is "是" || bool.TryParse(text, out var flag) && flag : value;
        }
    }
}
