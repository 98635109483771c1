using CalraZo.Base.Attributes;
using CalraZo.Core.Rules.Other;
using System.Collections.Generic;
using System.ComponentModel;
using CalraZo.Base;
using Newtonsoft.Json;

namespace CalraZo.Core.Params
{
    /// <summary>
    /// Merge settings that name the output tables. Sheet position and header row come from
    /// FileMergeParam.
    /// </summary>
    [TypeConverter(typeof(ExpandableConverters.ParamExpandableConverter))]
    [JsonObject]
    public class FileMergeToSheetParam : FileMergeParam
    {
        /// <summary>
        /// Starts empty until it is set or loaded. Null or empty means the
        /// sheets are merged by the default rules.
        /// </summary>
        [PropertyOrder(5)]
        [DisplayName("表合并参数")]
        [Category("操作参数")]
        [Browsable(true)]
        [Description("使用设置的表合并参数合并源表，如果不设置参数，将按默认规则合并工作表。")]
        [JsonConverter(typeof(CollectionJsonConvert<List<MergeOutputTable>>))]
        [Editor(
           "CalraZo.Editor.MergeOutputTableCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492",
           "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a"
        )]
        public List<MergeOutputTable> Tables { get; set; } = [];
    }
}
