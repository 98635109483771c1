using System.Globalization;
using CalraZo.Core.Providers;
using CalraZo.Core.Rules.DataExtractRules;
using NPOI.SS.UserModel;

namespace DataExtractProviders;

/// <summary>
/// 文本取值：取值单元格的文本（循环累加时以逗号连接），再把替换的原始文本替换为目标文本。
/// </summary>
public class TextValueProvider(TextValueRule rule) : SheetReadValueProvider<TextValueRule>(rule)
{
    public override object ExtractValue(IWorkbook workbook)
    {
        // Each value is turned into text by its ToString. Only accumulating rules can give more
        // than one value to join.
        var text = string.Join(",", ReadValues(workbook));
        // The replace step is skipped when the source text is empty, because string.Replace
        // rejects an empty old value. A null target removes the matched text.
        return string.IsNullOrEmpty(ReadRule.ReplaceOrgStr) ? text : text.Replace(ReadRule.ReplaceOrgStr, ReadRule.ReplaceTargetStr ?? string.Empty);
    }
}

/// <summary>
/// 数值取值：取值单元格数值之和乘以取值因子，按小数点精度舍入；没有数值时为 null。
/// </summary>
public class DigitValueProvider(DigitValueRule rule) : SheetReadValueProvider<DigitValueRule>(rule)
{
    public override object ExtractValue(IWorkbook workbook)
    {
        // Text cells are parsed with the invariant culture, so "1.5" reads the same on any system.
        // Text that does not parse is dropped rather than failing the rule.
        var numbers = ReadValues(workbook).Select(v => v is double d ? d
            : double.TryParse(v as string, NumberStyles.Any, CultureInfo.InvariantCulture, out var parsed) ? parsed : (double?)null)
            .Where(n => n != null).ToList();
        // For example, 123.456 with Factor 0.01 and Precision 3 gives 1.23456, which rounds to
        // 1.235.
        return numbers.Count == 0 ? null : Math.Round(numbers.Sum(n => n.Value) * ReadRule.Factor, ReadRule.Precision);
    }
}

/// <summary>
/// 多值累加：各取值规则的数值之和，按小数点精度舍入；没有数值时为 null。
/// </summary>
public class MultiValueDataProvider(MultiValueDataRule rule) : DataExtractProvider<MultiValueDataRule>(rule)
{
    public override object ExtractValue(IWorkbook workbook)
    {
        // Only double results are added. A nested rule that found no number returns null, and a
        // missing provider also gives null; both are left out by OfType.
        var numbers = (ReadRule.Values ?? []).Select(v => (object)v.Provider?.ExtractValue(workbook)).OfType<double>().ToList();
        // For example, 100 + 23.456 = 123.456, which rounds to 123.5 with Precision 1.
        return numbers.Count == 0 ? null : Math.Round(numbers.Sum(), ReadRule.Precision);
    }
}
