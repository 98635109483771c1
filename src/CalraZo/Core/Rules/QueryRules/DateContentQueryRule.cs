using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.QueryRules
{
    /// <summary>
    /// 日期内容匹配
    /// </summary>
    [TypeConverter(typeof(ParamExpandableConverter))]
    [DisplayName("日期时间搜索(&D)")]
    [JsonObject]
    public partial class DateContentQueryRule : ValueContentQueryRule<DateTime?>
    {
        /// <summary>
        /// 时间格式
        /// </summary>
        [ObservableProperty]
        [property: PropertyOrder(3)]
        [property: DisplayName("日期格式")]
        [property: Description("表示日期匹配比较的取值格式。")]
        [property: Category("查询条件")]
        [property: Browsable(true)]
        [property: DefaultValue(DateTimeMode.YYYYMMDD)]
        [property: JsonProperty(PropertyName = "DateFormat")]
        private DateTimeMode dateFormat = DateTimeMode.YYYYMMDD;

        /// <summary>
        /// 查询内容
        /// </summary>
        [TypeConverter(typeof(DateTimeConverter))]
        [Editor("System.ComponentModel.Design.DateTimeEditor, System.Windows.Forms.Design, PublicKeyToken=b77a5c561934e089", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
        [PropertyOrder(6)]
        [DisplayName("查询内容")]
        [Description("用于查询搜索匹配的内容。")]
        [Category("查询条件")]
        [Browsable(true)]
        [JsonProperty(PropertyName = "Value", IsReference = true)]
        [DefaultValue(null)]
        public override DateTime? Value { get => base.Value; set => base.Value = value; }
    }
}
