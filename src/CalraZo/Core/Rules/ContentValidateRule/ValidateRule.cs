using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System.ComponentModel;
using System.Drawing;

namespace CalraZo.Core.Rules.ContentValidateRule
{
    /// <summary>
    /// 验证规则
    /// </summary>
    [TypeConverter(typeof(ExpandableConverters.ParamExpandableConverter))]
    [JsonObject(MemberSerialization.OptOut)]
    public abstract class ValidateRule : DataRule
    {
        /// <inheritdoc/>
        [Description("当前校验失败时，中断执行后续校验规则，以免产生无效校验信息。")]
        [PropertyOrder(1)]
        [Category("校验规则")]
        [DisplayName("校验中断")]
        [Browsable(true)]
        [JsonProperty(PropertyName = "IsBreak")]
        [DefaultValue(false)]
        [TypeConverter(typeof(ParamConverters.CoverOutputConverter))]
        public virtual bool IsBreak { get; set; } = true;

        /// <summary>
        /// 背景颜色
        /// </summary>
        [Browsable(true)]
        [Category("输出参数")]
        [Description("输出的校验规则显示的背景颜色。")]
        [Editor(
            "System.Drawing.Design.ColorEditor, System.Windows.Forms.Design, PublicKeyToken=b77a5c561934e089",
            "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
        [JsonConverter(typeof(JsonColorConvert))]
        [DisplayName("背景颜色")]
        [PropertyOrder(4)]
        [DefaultValue(typeof(Color), "#FFFFFFFF")]
        [JsonProperty(PropertyName = "BackgroundColor")]
        public virtual Color? BackgroundColor { get; set; } = default!;
    }
}
