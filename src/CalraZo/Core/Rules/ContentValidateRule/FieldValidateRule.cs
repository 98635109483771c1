using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ContentValidateRule
{
    /// <summary>
    /// 字段验证规则基类
    /// </summary>
    [TypeConverter(typeof(ParamExpandableConverter))]
    [JsonObject]
    public abstract partial class FieldValidateRule : SheetValidateRule
    {
        /// <summary>
        /// 验证失败后停止验证
        /// </summary>
        [Browsable(false)]
        [JsonProperty(IsReference = true)]
        public override bool IsBreak { get; set; } = true;

        /// <summary>
        /// 表头结束行号
        /// </summary>
        [ObservableProperty]
        [property: JsonProperty("StartRow")]
        [property: Category("查询条件")]
        [property: Browsable(true)]
        [property: DefaultValue(2)]
        [property: Description("设置Excel工作表表头结束行，用于操作时精确定位表格内容，如：表头在第一行，则表头结束行为2。")]
        [property: DisplayName("表头结束行")]
        [property: PropertyOrder(2)]
        private int _startRow = 0;
    }
}
