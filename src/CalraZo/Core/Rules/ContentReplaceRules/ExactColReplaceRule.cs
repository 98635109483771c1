/*
 * Generic base for typed rules that replace content in one worksheet column, named by Col. It adds
 * IsAnnotations, which is true by default. The col field is expanded by the CommunityToolkit
 * ObservableProperty source generator into a public Col property that raises change notifications.
 * Attributes marked with property: are carried over to that generated property, which is why the
 * class must be partial.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using System;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ContentReplaceRules
{
    /// <summary>
    /// 列精确内容替换规则
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    [TypeConverter(typeof(ExpandableConverters.ParamExpandableConverter))]
    public partial class ExactColReplaceRule<T> : Core.Rules.ContentReplaceRules.ReplaceRule<T>
    {
        /// <summary>
        /// 是否输出批注
        /// </summary>
        [Base.Attributes.PropertyOrder(3)]
        [JsonProperty(PropertyName = "IsAnnotations")]
        [DisplayName("显示原始内容批注")]
        [Browsable(true)]
        [Category("输出参数")]
        [Description("在修改的结果上批注显示原始文件内容。")]
        [TypeConverter(typeof(ParamConverters.CoverOutputConverter))]
        [DefaultValue(true)]
        public virtual bool IsAnnotations { get; set; } = true;

        /// <summary>
        /// 获取当前实例的字符串表示形式
        /// </summary>
        /// <returns>返回当前实例的字符串表示形式</returns>
        public override string ToString()
        {
            // Returns the runtime type's DisplayName, so an ExactStringColReplaceRule shows as
            // "文本内容替换".
            return (Attribute.GetCustomAttribute(this.GetType(), typeof(DisplayNameAttribute)) as DisplayNameAttribute)?.DisplayName ?? this.GetType().Name;
        }
        /// <summary>
        /// 列标识
        /// </summary>
        [ObservableProperty]
        [property: PropertyOrder(2)]
        [property: DisplayName("设置值列号")]
        [property: Description("设置工作表列号可用于精确替换工作表中指定列，必须指定工作表列号。")]
        [property: JsonProperty(PropertyName = "Col")]
        [property: Category("工作表参数")]
        [property: DefaultValue("")]
        [property: Browsable(true)]
        private string col;
    }
}
