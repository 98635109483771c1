/*
 * Carries the settings for a project-name check. One group says where in the worksheets to look
 * for the name: the sheets, the column, the last row and the keywords. The other group says how to
 * cut the real name out of the file name: the text to strip, the split characters and the index of
 * the piece to keep. The class derives from SheetValidateRule, not the field rules. It has no
 * constructor, and DefaultValue attributes do not initialize fields. Because of this, EndRowIndex
 * starts at 0 rather than 4, and every string property starts at null until a value is loaded or
 * set.
 */
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;

namespace CalraZo.Core.Rules.ContentValidateRule;

[JsonObject(MemberSerialization.OptOut)]
[TypeConverter(typeof(ParamExpandableConverter))]
[DisplayName("项目名称验证(&F)")]
public partial class FileNameValidateRule : SheetValidateRule
{
    /// <summary>
    /// 工作表名称
    /// </summary>
    [Category("项目名取值")]
    [JsonProperty(IsReference = true)]
    public override string[] SheetNames
    {
        // The override exists only to attach its own category and JSON attributes. The getter and
        // setter pass straight through to the base storage.
        get => base.SheetNames;
        // With IsReference set, Newtonsoft.Json writes the array once with an id and writes later
        // uses of the same array as a reference.
        set => base.SheetNames = value;
    }

    /// <summary>
    /// 获取或设置查询列
    /// </summary>
    [ObservableProperty]
    [property: DisplayName("查询列")]
    [property: DefaultValue("")]
    [property: PropertyOrder(3)]
    [property: JsonProperty(PropertyName = "ColIndex")]
    [property: Description("设置工作表列号用于精确查询工作表中指定列，为空则查询所有列。")]
    [property: Category("项目名取值")]
    [property: Browsable(true)]
    private string colIndex;

    /// <summary>
    /// 获取或设置查询结束行
    /// </summary>
    [ObservableProperty]
    [property: DisplayName("查询结束行")]
    [property: DefaultValue(4)]
    [property: PropertyOrder(4)]
    [property: JsonProperty(PropertyName = "EndRowIndex")]
    [property: Description("需要验证的内容在表中的结束行。")]
    [property: Category("项目名取值")]
    [property: Browsable(true)]
    private int endRowIndex;

    /// <summary>
    /// 获取或设置关键字
    /// </summary>
    [ObservableProperty]
    [property: DisplayName("关键字")]
    [property: PropertyOrder(6)]
    [property: JsonProperty(PropertyName = "KeyWord")]
    [property: Description("用于定位项目名内容的关键字，多个关键字可以使用'|'进行分隔。")]
    [property: Category("项目名取值")]
    [property: Browsable(true)]
    [property: DefaultValue("")]
    private string keyWord;

    /// <summary>
    /// 获取或设置替换内容
    /// </summary>
    [ObservableProperty]
    [property: DisplayName("替换内容")]
    [property: PropertyOrder(7)]
    [property: JsonProperty(PropertyName = "FileNameReplaceText")]
    [property: Description("用于替换掉文件名中的多余内容，多个替换内容用‘|’分隔。")]
    [property: Category("文件名取值")]
    [property: Browsable(true)]
    [property: DefaultValue("")]
    private string fileNameReplaceText;

    /// <summary>
    /// 获取或设置文件名分割字符
    /// </summary>
    [ObservableProperty]
    [property: DisplayName("分割字符")]
    [property: PropertyOrder(8)]
    [property: JsonProperty(PropertyName = "FileNameSplitChar")]
    [property: Description("用于对文件名进行分割处理，从而取出真实的文件名（多个分割符用‘|’分隔）。")]
    [property: Category("文件名取值")]
    [property: Browsable(true)]
    [property: DefaultValue("")]
    private string fileNameSplitChar;

    /// <summary>
    /// 获取或设置值分割后的索引
    /// </summary>
    [ObservableProperty]
    [property: DisplayName("取值索引")]
    [property: PropertyOrder(9)]
    [property: JsonProperty(PropertyName = "ValueSplitIndex")]
    [property: Description("用于获取分割后的文件名索引位置。")]
    [property: Category("文件名取值")]
    [property: Browsable(true)]
    [property: DefaultValue(0)]
    private int valueSplitIndex;
}
