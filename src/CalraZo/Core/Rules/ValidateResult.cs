using CommunityToolkit.Mvvm.ComponentModel;
using CalraZo.Base;
using CalraZo.Core.Rules.ContentValidateRule;

namespace CalraZo.Core.Rules;

/// <summary>
/// 验证结果
/// </summary>
public partial class ValidateResult : MetaDataEntity
{
    /// <summary>
    /// 验证规则
    /// </summary>
    [ObservableProperty]
    ValidateRule? rule;

    /// <summary>
    /// 文件名
    /// </summary>
    [ObservableProperty]
    string? fileName;

    /// <summary>
    /// 规则名称
    /// </summary>
    [ObservableProperty]
    string? ruleName;

    /// <summary>
    /// 工作表名称
    /// </summary>
    [ObservableProperty]
    string? sheetName;

    /// <summary>
    /// 列号
    /// </summary>
    [ObservableProperty]
    string? colIndex;

    /// <summary>
    /// 行号
    /// </summary>
    [ObservableProperty]
    string? rowIndex;

    /// <summary>
    /// 提示信息
    /// </summary>
    [ObservableProperty]
    string? infoString;
}
