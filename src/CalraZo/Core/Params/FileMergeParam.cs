/*
 * Base for merge settings, redefining StartRow and SheetIndex only to give them merge-specific
 * labels, ordering and a designer default. Both accessors forward to the base, so storage and
 * behaviour stay the base's.
 */
using CalraZo.Base;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using CalraZo.Base.Attributes;
using Attribute = System.Attribute;
using Newtonsoft.Json;

namespace CalraZo.Core.Params
{
    [JsonObject]
    [TypeConverter(typeof(ExpandableConverters.ParamExpandableConverter))]
    public class FileMergeParam : BaseSheetQueryParam
    {
        /// <summary>
        /// Per the description this row is 1-based and marks where the header ends: a header on row
        /// 1 gives 2. DefaultValue(1) affects only the grid.
        /// </summary>
        [PropertyOrder(3)]
        [DefaultValue(1)]
        [Browsable(true)]
        [Category("操作参数")]
        [DisplayName("表头结束行")]
        [Description("设置Excel工作表表头结束行，用于操作时精确定位表格内容，如：表头在第一行，则表头结束行为2。")]
        [JsonProperty(IsReference = true)]
        public override int StartRow { get => base.StartRow; set => base.StartRow = value; }

        [JsonProperty(IsReference =true)]
        [Category("操作参数")]
        public override int SheetIndex { get => base.SheetIndex; set => base.SheetIndex = value; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileMergeParam()
        {
        }
    }
}
