/*
 * Provides the abstract base for settings that write each result as a file into one folder. It
 * holds the folder path, the input file list and the output type code. The ObservableProperty
 * attribute creates OutputDir from _outputDir, and that is the only one of these values that gets
 * saved. Files and FileTypeCode are marked JsonIgnore and hidden from the grid. FileTypeCode is
 * ".xlsx" unless a derived class overrides it. Derived settings replace CheckParam and
 * GetDescription as they need. The complex replacement setting in this file holds a list of
 * condition rules and a sheet index, and it describes its rules by 1-based column positions.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Core.Rules;
using CalraZo.Core.Rules.ContentMatchRules;
using CalraZo.Core.Rules.ContentReplaceRules;
using System.ComponentModel;
using CalraZo.Core.ParamInterface;


namespace CalraZo.Core.Params;

/// <summary>
/// 查询数据输出Excel参数
/// </summary>
[JsonObject]
public abstract partial class MultiFileOutputQueryParam : OutputParam, IMultiFileOutputParam
{

    /// <summary>
    /// 多Excel文件输出文件夹路径
    /// </summary>
    [property: Category("输出参数")]
    [property: DisplayName("成果输出文件夹")]
    [property: Description("选择任务成果输出文件夹。")]
    [property: PropertyOrder(12)]
    [property: Editor("CalraZo.Editor.FolderSelectEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
    [property: JsonProperty("OutputDir")]
    [property: DefaultValue("")]
    [property: Browsable(true)]
    [ObservableProperty] 
    private string _outputDir;

    /// <summary>
    /// <see cref="OutputParam.CheckParam"/>
    /// </summary>
    public override bool CheckParam(Action<string> errorAction)
    {
        // The result folder must be set; derived settings override this to add checks.
        if (!string.IsNullOrWhiteSpace(OutputDir)) return true;
        // The failure reason is passed to the caller's callback instead of being thrown. A path
        // made only of spaces counts as unset, because IsNullOrWhiteSpace treats it as empty.
        errorAction("成果输出文件夹必须设置。");
        // False tells the caller not to run the task with these settings.
        return false;
    }

    /// <summary>
    /// 输入的文件列表。
    /// </summary>
    [Browsable(false)]
    [JsonIgnore]
    public List<string> Files { get; set; } = [];

    /// <summary>
    /// 输出文件的类型代码（<see cref="Global.GlobalValue.FileTypeDict"/> 的键）。
    /// </summary>
    [Browsable(false)]
    [JsonIgnore]
    public virtual string FileTypeCode => ".xlsx";

    /// <summary>
    /// 输出规则的描述文本。
    /// </summary>
    protected string OutputRule() => $"成果输出至文件夹【{OutputDir}】";

    /// <summary>
    /// This default text shows only the folder. For example, OutputDir "results" gives
    /// "成果输出至文件夹【results】".
    /// </summary>
    public override string GetDescription() => OutputRule();
}

/// <summary>
/// 复杂替换参数
/// </summary>
[JsonObject]
[TypeConverter(typeof(ParamExpandableConverter))]
public partial class ContentComplexReplaceRule : MultiFileOutputQueryParam
{


    /// <summary>
    /// 符合条件替换的规则集
    /// </summary>
    [Category("操作参数")]
    [DisplayName("替换规则")]
    [DefaultValue("")]
    [Description("根据设置的多个条件组合、替换多个单元格数据的规则。")]
    [Editor("CalraZo.Editor.ConditionReplaceRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
    [JsonConverter(typeof(CollectionJsonConvert<List<ConditionReplaceRule>>))]
    [PropertyOrder(4)]
    [Browsable(true)]
    public List<ConditionReplaceRule> ConditionReplaceRules
    {
        // Starts empty, so the description below can be built before any rule is added.
        get; set;
    } = [];

    /// <summary>
    /// <see cref="IParam.GetDescription"/>
    /// </summary>
    public override string GetDescription()
    {
        // Offset is shifted by one for display. For example, Offset 0 with description "A" and
        // Offset 2 with "B" give "位置列表：第1列[ A],第3列[ B] ", which keeps the trailing space. An empty
        // list gives "位置列表： ".
        return  $"位置列表：{string.Join(",", this.ConditionReplaceRules.Select(selector: c =>$"第{c.Offset+1}列[ " + c.Description+"]"))} ";
    }

    /// <summary>
    /// This override does not call the base check, so an empty output folder is not reported for
    /// this setting.
    /// </summary>
    public override bool CheckParam(Action<string> errorAction)
    {
        return true;
    }

    /// <summary>
    /// 工作表位置
    /// </summary>
    [property: JsonProperty("SheetIndex")]
    [property: Category("操作参数")]
    [property: DisplayName("工作表位置")]
    [property: DefaultValue(-1)]//-1为全部工作表
    [property: Description("设置需要替换的Excel工作表位置，注意：位置从0开始计数，-1为所有工作表进行替换操作。")]
    [property: PropertyOrder(2)]
    [property: Browsable(true)]
    [ObservableProperty] 
    private int _sheetIndex;
}
