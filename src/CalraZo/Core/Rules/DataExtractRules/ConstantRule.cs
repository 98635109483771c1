/*
 * Turns a name string into a constant value using three settings that are saved to JSON and edited
 * in a property grid: text to strip out, separators, and an index. GetValue strips each listed
 * text, splits what remains, and returns the piece at the index.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;

namespace CalraZo.Core.Rules.DataExtractRules;

/// <summary>
/// 工作表或文件名常量取值抽象类。
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))] 
[JsonObject]
public abstract partial class ConstantRule : OutputColumnBaseRule
{
    /// <summary>
    /// 用于替换掉常量中的多余内容，多个替换内容用‘|’分隔。
    /// </summary>
    [property: PropertyOrder(7)]
    [property: Category("常量取值")]
    [property: DisplayName("替换内容")]
    [property: Browsable(true)]
    [property: DefaultValue("")]
    [property: Description("用于替换掉常量中的多余内容，多个替换内容用‘|’分隔。")]
    [property: JsonProperty(PropertyName = nameof(FileNameReplaceText))]
    [ObservableProperty]
    private string fileNameReplaceText = string.Empty;

    /// <summary>
    /// 用于对常量进行分割处理，从而取出真实的数据（多个分割符用‘|’分隔）。
    /// </summary>
    [property: PropertyOrder(8)]
    [property: Category("常量取值")]
    [property: DisplayName("分割字符")]
    [property: Browsable(true)]
    [property: DefaultValue("")]
    [property: Description("用于对常量进行分割处理，从而取出真实的数据（多个分割符用‘|’分隔）。")]
    [property: JsonProperty(PropertyName = nameof(FileNameSplitChar))]
    [ObservableProperty]
    private string fileNameSplitChar = string.Empty;

    /// <summary>
    /// 用于获取分割后的常量索引位置。
    /// </summary>
    [property: PropertyOrder(9)]
    [property: Category("常量取值")]
    [property: DisplayName("取值索引")]
    [property: Browsable(true)]
    [property: DefaultValue(0)]
    [property: Description("用于获取分割后的常量索引位置。")]
    [property: JsonProperty(PropertyName = nameof(ValueSplitIndex))]
    [ObservableProperty]
    private int valueSplitIndex = 0;

    /// <summary>
    /// 常量值：从 name 中去掉各替换内容，按分割字符分割后取取值索引处的部分（索引超出时为去掉替换内容后的整个文本）。
    /// </summary>
    public string GetValue(string name)
    {
        // Null is treated as empty and empty entries are dropped, so "a||b" yields two pieces and
        // an empty setting yields none.
        static string[] Parts(string text) => (text ?? string.Empty).Split(['|'], StringSplitOptions.RemoveEmptyEntries);
        // A null name becomes empty. Each replacement runs on the previous result, so
        // "A_report.xlsx" with ".xlsx" becomes "A_report".
        name = Parts(FileNameReplaceText).Aggregate(name ?? string.Empty, (current, text) => current.Replace(text, string.Empty));
        // Empty pieces are kept so indexes match positions. With no separators the whole text is
        // the only value, and "_" turns "A_report" into ["A","report"].
        var values = Parts(FileNameSplitChar) is { Length: > 0 } chars ? name.Split(chars, StringSplitOptions.None) : [name];
        // Index 1 gives "report". A negative or too-large index, such as 5, returns the whole
        // stripped text "A_report".
        return ValueSplitIndex >= 0 && ValueSplitIndex < values.Length ? values[ValueSplitIndex] : name;
    }
}
