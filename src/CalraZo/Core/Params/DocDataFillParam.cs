/*
 * Holds the settings for filling a Word template with data read from an Excel sheet. They cover
 * the sheet position, the header end row, the template path, the rules that map data into the
 * document, and the rules that build each output file name. The scalar fields become generated
 * observable properties, while both rule lists are written by hand with SetProperty so they can
 * carry their own JSON converters and collection editors. CheckParam checks the template and the
 * fill rules, then defers to the base check.
 */
namespace CalraZo.Core.Params;

using CommunityToolkit.Mvvm.ComponentModel;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CalraZo.Core.Rules.DocDataFillRules;
using System.Text.Json.Nodes;
using CalraZo.Core.Rules;
using ExpandableConverters;

/// <summary>
/// Word文件内容填充规则配置信息。
/// </summary>
[JsonObject]
[TypeConverter(typeof(ParamExpandableConverter))]
public partial class DocDataFillParam : MultiFileOutputQueryParam, IOutputParam, INotifyPropertyChanged
{
    /// <summary>
    /// Excel工作表位置。
    /// </summary>
    [ObservableProperty]
    [property: JsonProperty(PropertyName = "SheetIndex")]
    [property: Category("填充规则"), DefaultValue(0)]
    [property: Description("设置Excel工作表位置，用于操作时精确定位表格，注意：位置从0开始计数。")]
    [property: PropertyOrder(2)]
    [property: Browsable(true), DisplayName("Excel工作表位置")]
    int sheetIndex;

    /// <summary>
    /// 表头内容结束行。
    /// </summary>
    [ObservableProperty]
    [property: JsonProperty(PropertyName = "StartRow")]
    [property: Category("填充规则"), DefaultValue(2)]
    [property: Browsable(true), DisplayName("Excel表头结束行")]
    [property: PropertyOrder(3)]
    [property: Description("设置Excel工作表表头结束行，用于操作时精确定位表格内容，如：表头在第一行，则表头结束行为2。")]
    int startRow;

    /// <summary>
    /// 模板文件地址。
    /// </summary>
    [ObservableProperty]
    [property: JsonProperty(PropertyName = "TemplateFile")]
    [property: Category("填充规则")]
    [property: DefaultValue(""), Editor("CalraZo.Editor.WordFileOpenEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
    [property: Description("设置用于填充数据的Word模板文件。")]
    [property: PropertyOrder(4)]
    [property: Browsable(true), DisplayName("Word模板文件")]
    string templateFile;

    /// <summary>
    /// 文件内容填充字段规则集合。
    /// </summary>
    private List<DocDataFillRule>? valueFileRules = [];

    /// <summary>
    /// 文件内容填充字段规则集合。
    /// </summary>
    [JsonProperty(PropertyName = "ValueFileRules")]
    [JsonConverter(typeof(CollectionJsonConvert<List<DocDataFillRule>>))]
    [Editor("CalraZo.Editor.DocDataFillRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
    [Category("填充规则"), Browsable(true), DisplayName("文件内容填充规则"), Description("为当前内容填充添加用于填的规则列表，系统依据设置的规则填Word文件数据。")]
    [PropertyOrder(6)]
    public List<DocDataFillRule>? ValueFileRules { get => valueFileRules; set => this.SetProperty(ref valueFileRules, value); }


    /// <summary>
    /// 文件名基本生成规则集合。
    /// </summary>
    private List<FileNameBuildRule>? fileNameOutputRules = [];

    /// <summary>
    /// File name rules are optional: the list starts empty, and CheckParam does not require any
    /// entries.
    /// </summary>
    [JsonProperty(PropertyName = "FileNameOutputRules")]
    [JsonConverter(typeof(CollectionJsonConvert<List<FileNameBuildRule>>))]
    [Editor("CalraZo.Editor.FileNameOutputRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
    [Category("填充规则"), Browsable(true), DisplayName("文件名生成规则"), Description("为当前输出的文件名添加用于生成的规则列表，系统依据设置的规则生成文件名。")]
    [PropertyOrder(6)]
    public List<FileNameBuildRule>? FileNameOutputRules { get => fileNameOutputRules; set => this.SetProperty(ref fileNameOutputRules, value); }

    /// <summary>
    /// 检查参数的合法性并返回。
    /// </summary>
    /// <param name="OnError">日志输出方法委托。</param>
    /// <returns>校验是否通过。</returns>
    public override bool CheckParam(Action<string> OnError)
    {
        // The template must exist and at least one fill rule be set, before the output folder check.
        if (string.IsNullOrWhiteSpace(TemplateFile) || !System.IO.File.Exists(TemplateFile))
        {
            // One message covers both conditions. A blank path is caught first, so File.Exists
            // only runs on a non-blank path, and a relative path is resolved against the process's
            // current directory.
            OnError("Word模板文件必须设置且存在。");
            return false;
        }
        // The property pattern rejects both a null list and an empty one; a list holding one rule
        // passes because Count 1 is greater than 0, and the rules themselves are not inspected.
        if (ValueFileRules is not { Count: > 0 })
        {
            OnError("文件内容填充规则必须设置。");
            return false;
        }
        // The inherited check runs only once the template and fill rules pass, and its result
        // becomes the result of this method.
        return base.CheckParam(OnError);
    }

    /// <summary>
    /// 处理规则描述文本，主要用于界面展示。
    /// </summary>
    /// <returns>处理规则描述文本。</returns>
    public override string GetDescription() {
        // As with the CSV settings, the description is the inherited output rule text, so neither
        // the template nor the fill rules are mentioned.
        return OutputRule();
    }
}
