/*
 * Holds the settings for converting CSV files into Excel workbooks in batch: the delimiter used to
 * read each file, whether the first row is the header, and whether a sequence number column is
 * added to the output. The two boolean fields are shown through CoverOutputConverter, and all
 * three fields become generated observable properties keyed in JSON by their JsonProperty names.
 */
namespace CalraZo.Core.Params;

using NPOI.Util;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using CalraZo.Base.Attributes;
using CalraZo.Utils;
using System.Text.Json.Nodes;
using CommunityToolkit.Mvvm.ComponentModel;
using CalraZo.Base;
using ExpandableConverters;
using ParamConverters;

/// <summary>
/// CSV文件批量转换Excel表格配置信息。
/// </summary>
[JsonObject]
[TypeConverter(typeof(ParamExpandableConverter))]
public partial class CsvConvertXlsxParam : MultiFileOutputQueryParam
{
    /// <summary>
    /// CSV文件分割字符。
    /// </summary>
    [ObservableProperty]
    [property: JsonProperty(PropertyName = "SplitChar")]
    [property: DefaultValue(",")]
    [property: Category("读取参数"), Browsable(true), DisplayName("分割字符"), Description("设置CSV文件分割字符。")]
    [property: PropertyOrder(12)]
    string splitChar = ",";

    /// <summary>
    /// 输出Excel表格是否自动添加序号列?
    /// </summary>
    /// <remarks>true代表自动添加，false表示不添加</remarks>
    [ObservableProperty]
    [property: TypeConverter(typeof(CoverOutputConverter))]
    [property: JsonProperty(PropertyName = "AddOrderColumn")]
    [property: DefaultValue(false)]
    [property: Category("输出参数"), Browsable(true), DisplayName("自动添加序号列"), Description("当输出的成果文件是否自动添加序号列。")]
    [property: PropertyOrder(12)]
    bool addOrderColumn = true;

    /// <summary>
    /// 只获取第一行作为表头内容?
    /// </summary>
    /// <remarks>true代表只获取第一行作为表头，false表示获取全部行作为表头</remarks>
    [ObservableProperty]
    [property: TypeConverter(typeof(CoverOutputConverter))]
    [property: JsonProperty(PropertyName = "IsFirstRowTableHead")]
    [property: DefaultValue(true)]
    [property: Category("读取参数"), Browsable(true), DisplayName("第一行表头"), Description("CSV文件的第一行为表头行。")]
    [property: PropertyOrder(13)]
    bool isFirstRowTableHead = true;

    /// <summary>
    /// 检查参数的合法性并返回。
    /// </summary>
    /// <param name="OnError">日志输出方法委托。</param>
    /// <returns>校验是否通过。</returns>
    public override bool CheckParam(Action<string> OnError)
    {
        // IsNullOrWhiteSpace rejects null, empty and whitespace-only values, so a delimiter made
        // only of a space or a tab is rejected as well.
        if (string.IsNullOrWhiteSpace(splitChar))
        {
            // The message goes to the caller's delegate before false is returned, so the caller
            // learns the reason without an exception.
            OnError("CSV文件分割字符必须设置。");
            return false;
        }

        // A usable delimiter returns true straight away; the inherited check is not called on this
        // path.
        return true;
    }

    /// <summary>
    /// 处理规则描述文本，主要用于界面展示。
    /// </summary>
    /// <returns>处理规则描述文本。</returns>
    public override string GetDescription()
    {
        // The description comes entirely from the inherited output rule text, so the delimiter and
        // header settings do not appear in it.
        return OutputRule();
    }
}
