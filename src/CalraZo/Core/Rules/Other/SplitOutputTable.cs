/*
 * Extends the output-table settings with what a split needs: query rules that select data and
 * output columns whose field names become the copied fields. FileName and KeyFields are hidden
 * from the grid and skipped by JSON, so they are never saved with the rule. QueryRules and
 * OutpuColumns are saved through a collection converter and edited with custom collection editors.
 */
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Core.Rules.QueryRules;
using CalraZo.Core.RuleInterface;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace CalraZo.Core.Rules.Other;
/// <summary>
/// 拆分表参数。
/// </summary>
[DisplayName("拆分表参数")]
[TypeConverter(typeof(ParamExpandableConverter))]
[JsonObject]
public class SplitOutputTable : OutputTable
{

    /// <summary>
    /// Starts empty until the grid editor or JSON fills or assigns a list.
    /// </summary>
    private List<ContentQueryRule> _queryRules = [];
    /// <summary>
    /// 获取或则设置拆分的查询规则。
    /// </summary>
    [DisplayName("搜索规则")]
    [Browsable(true)]
    [Category("拆分规则")]
    [PropertyOrder(4)]
    [Description("为拆分规则添加用于拆分数据的查询规则。")]
    [JsonConverter(typeof(CollectionJsonConvert<List<ContentQueryRule>>))]
    [Editor("CalraZo.Editor.QueryRuleCollectionExtEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
    public List<ContentQueryRule> QueryRules
    {
        get { return _queryRules; }
        set
        {
            // Comparison is by reference, so adding or removing items in the current list, or
            // assigning the same list back, raises no PropertyChanged.
            if (_queryRules != value)
            {
                _queryRules = value;
                OnPropertyChanged(nameof(QueryRules));
            }
        }
    }

    /// <summary>
    /// 输出的文件名。
    /// </summary>
    [Browsable(false)]
    [JsonIgnore]
    public string FileName { get; set; }

    /// <summary>
    /// 拆分字段（用于区分数据组的列）。
    /// </summary>
    [Browsable(false)]
    [JsonIgnore]
    public List<string> KeyFields { get; set; } = [];

    /// <summary>
    /// 复制的字段：输出列的列名。
    /// </summary>
    [Browsable(false)]
    [JsonIgnore]
    public List<string> ExpandFields => OutpuColumns?.Select(c => c.FieldName).ToList() ?? [];

    /// <summary>
    /// ExpandFields reads this list on every access, building a new list of FieldName values, and
    /// gives an empty list when it is null.
    /// </summary>
    private List<OutputColumnBaseRule> outputColumns = [];
    /// <summary>
    /// 设置输出表格的列规则。
    /// </summary>
    [JsonConverter(typeof(CollectionJsonConvert<List<OutputColumnBaseRule>>))]
    [Category("拆分规则")]
    [Browsable(true)]
    [Editor("CalraZo.Editor.OutputColumnCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
    [DisplayName("输出列")]
    [PropertyOrder(5)]
    [Description("使用设置的列拆分源表（可以使用数据搜索规则查询数据）。")]
    public List<OutputColumnBaseRule> OutpuColumns
    {
        get { return outputColumns; }
        // Unlike QueryRules, this setter raises no PropertyChanged and accepts null.
        set { outputColumns = value; }
    }

    /// <summary>
    /// A fixed label shown for the rule whatever its settings.
    /// </summary>
    public override string ToString()
    {
        return "拆分";

    }

    
}
