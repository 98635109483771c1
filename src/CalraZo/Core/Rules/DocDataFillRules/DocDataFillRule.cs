/*
 * Abstract base for rules that fill a document with data read from an Excel worksheet. Each rule
 * names its source column either by column number or by a header keyword, and SrcColumnName picks
 * which of the two applies. Both settings are generated observable properties, so the class is
 * partial.
 */
using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using CalraZo.Core.RuleInterface;
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel;

namespace CalraZo.Core.Rules.DocDataFillRules
{
    /// <summary>
    /// 描 述：填充规则类型
    /// </summary>
    public abstract partial class DocDataFillRule : DataRule,IDynamicDataRule
    {
        /// <summary>
        /// Held as a string. When it is null, empty or whitespace, SrcColumnName falls back to
        /// ColKeyWord: ExcelColIndex "  " with ColKeyWord "Total" yields "Total".
        /// </summary>
        [ObservableProperty]
        [property: DefaultValue("")]
        [property: Description("设置工作表列号可用于精确读取工作表中指定列，必须指定工作表列号。")]
        [property: DisplayName("取值列号")]
        [property: PropertyOrder(1)]
        [property: Browsable(true)]
        [property: Category("Excel读取参数")]
        [property: JsonProperty(PropertyName = "ExcelColIndex")]
        private string excelColIndex;

        [ObservableProperty]
        [property: DefaultValue("")]
        [property: Description("用于定位读取工作表数据列号的关键字，如果指定了取值列号，则忽略此参数。")]
        [property: DisplayName("表头关键字")]
        [property: PropertyOrder(2)]
        [property: Category("Excel读取参数")]
        [property: JsonProperty(PropertyName = "ColKeyWord")]
        [property: Browsable(true)]
        private string colKeyWord;

        /// <summary>
        /// The property grid and rule lists show the rule by its Description.
        /// </summary>
        /// <summary>
        /// 取值的源列：列号，未指定列号时为表头关键字。
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public string SrcColumnName => string.IsNullOrWhiteSpace(ExcelColIndex) ? ColKeyWord : ExcelColIndex;

        public override string ToString()
        {
            return Description;
        }
    }
}
