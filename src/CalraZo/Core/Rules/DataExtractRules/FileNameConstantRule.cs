/*
 * Marks a ConstantRule as a file-name constant and adds only its own display name and label.
 */
using System.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;

namespace CalraZo.Core.Rules.DataExtractRules;

/// <summary>
/// 文件名称常量取值规则。
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[JsonObject]
[DisplayName("文件名常量取值(&F)")]
public partial class FileNameConstantRule : ConstantRule
{
    /// <summary>
    /// 输出规则内容。
    /// </summary>
    public override string ToString()
    {
        // E.g. "[文件名取值: 编号]".
        return string.Format("[文件名取值: {0}]", FieldName);
    }
}
