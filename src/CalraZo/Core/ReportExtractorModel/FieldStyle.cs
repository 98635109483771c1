using CalraZo.Base;

namespace CalraZo.Core.ReportExtractorModel;

/// <summary>
/// 输出列的单元格样式。
/// </summary>
public class FieldStyle
{
    public HAlignment HorizontalAlignment { get; set; }
    public string FontName { get; set; } = "宋体";
    public double FontSize { get; set; } = 10;
    public bool IsBold { get; set; }
}
