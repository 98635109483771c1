using Newtonsoft.Json;

namespace CalraZo.Core.Rules.MergeReadRules;

/// <summary>
/// 合并读取规则：输入表头与写入的目标列。
/// </summary>
[JsonObject]
public class MergeReadRule : DataRule
{
    public string InputExTableHeader { get; set; }

    public int WriteRowIndex { get; set; }

    public string WriteTargetColumn { get; set; }

    public int XYOffset { get; set; }
}
