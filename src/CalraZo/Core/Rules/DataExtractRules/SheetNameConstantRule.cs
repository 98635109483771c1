/*
 * Same shape as FileNameConstantRule: a ConstantRule with no extra settings, set apart only by its
 * display name and label.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;

namespace CalraZo.Core.Rules.DataExtractRules;

/// <summary>
/// 工作表名称常量取值规则。
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[JsonObject]
[DisplayName("工作表名常量取值(&S)")]
public partial class SheetNameConstantRule : ConstantRule
{
    /// <summary>
    /// 输出规则内容。
    /// </summary>
    public override string ToString()
    {
        // E.g. FieldName "部门" gives "[工作表取值: 部门]".
        return string.Format("[工作表取值: {0}]", FieldName);
    }
}
