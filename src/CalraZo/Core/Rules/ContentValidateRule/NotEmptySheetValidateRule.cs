using CommunityToolkit.Mvvm.ComponentModel;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ContentValidateRule
{
    /// <summary>
    /// 工作表内容非空验证规则
    /// </summary>
    [DisplayName("工作表内容非空验证(&S)")]
    [TypeConverter(typeof(ExpandableConverters.ParamExpandableConverter))]
    [JsonObject(MemberSerialization.OptOut)]
    public partial class NotEmptySheetValidateRule : SheetValidateRule
    {
        /// <inheritdoc/>
        [JsonProperty(IsReference = true)]
        [DefaultValue(true)]
        public override bool IsBreak { get; set; } = true;

        /// <summary>
        /// 工作表起始行
        /// </summary>
        [ObservableProperty]
        [property: DisplayName("表头结束行")]
        [property: DefaultValue(2)]
        [property: PropertyOrder(3)]
        [property: Browsable(true)]
        [property: Description("设置Excel工作表表头结束行，用于操作时精确定位表格内容，如：表头在第一行，则表头结束行为2。")]
        [property: Category("查询条件")]
        [property: JsonProperty(PropertyName = "StartRow")]
        private int startRow = 2;
    }
}
