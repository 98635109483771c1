using CommunityToolkit.Mvvm.ComponentModel;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CalraZo.Core.Rules.ContentReplaceRules
{
    /// <summary>
    /// 数值增减变化精确内容替换规则
    /// </summary>
    [DisplayName("数值增减变动替换")]
    [TypeConverter(typeof(ExpandableConverters.ParamExpandableConverter))]
    [JsonObject(MemberSerialization.OptOut)]
    public partial class ExactNumberChangeColReplaceRule : ExactNumberColReplaceRule
    {
        /// <summary>
        /// 获取或设置数值变动替换模式
        /// </summary>
        [ObservableProperty]
        [property: DisplayName("增减替换模式")]
        [property: PropertyOrder(6)]
        [property: JsonProperty(PropertyName = "ChangeMode")]
        [property: Description("表示进行数值增减替换时的模式。")]
        [property: DefaultValue(NumberChangeMode.Percent)]
        [property: Browsable(true)]
        [property: Category("替换结果")]
        private NumberChangeMode changeMode;

        /// <summary>
        /// 获取或设置原始内容列
        /// </summary>
        [ObservableProperty]
        [property: Description("设置内容增减变动的原始值所在列。")]
        [property: DisplayName("原始值列号")]
        [property: DefaultValue("")]
        [property: PropertyOrder(3)]
        [property: Browsable(true)]
        [property: JsonProperty(PropertyName = "OrgCol")]
        [property: Category("工作表参数")]
        private string orgCol;

        /// <summary>
        /// 初始化数值增减变化精确内容替换规则
        /// </summary>
        public ExactNumberChangeColReplaceRule()
        {
        }

        /// <summary>
        /// 获取或设置目标值
        /// </summary>
        [DisplayName("增减值")]
        [Description("将原始内容进行替换的增减变动值。")]
        [JsonProperty(IsReference = true)]
        [PropertyOrder(7)]
        [DefaultValue(default(string))]
        [Browsable(true)]
        [Category("替换结果")]
        public override double? Target { get; set; } = default!;
    }
}
