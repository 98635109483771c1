/*
 * Configures a fill-back merge, where source-sheet data is written into a chosen Excel file,
 * matched through a condition column and a list of per-column fill rules. It reuses the merge
 * base's StartRow and SheetIndex but relabels them under the fill-back category. It also forces
 * KeepFormulas to read true and accepts any state in CheckParam.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Core.Rules.MergeReadRules;
using CalraZo.Base.Attributes;
using CalraZo.Utils.File;
using Attribute = System.Attribute;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;

namespace CalraZo.Core.Params
{
    [TypeConverter(typeof(ExpandableConverters.ParamExpandableConverter))]
    [JsonObject]
    public partial class FileMergeInputSheetParam : FileMergeParam
    {
       
       /// <summary>
       /// The field is public, so writing it directly skips the change notification raised by the
       /// generated InputSheetIndex property. Per the description, positions count from 0 and the
       /// default -1 means every sheet.
       /// </summary>
       [ObservableProperty]
        [property: PropertyOrder(2)]
        [property: Category("回填参数")]
        [property: DisplayName("回填工作表位置")]
        [property: Browsable(true)]
        [property: Description("设置回填Excel工作表位置，用于操作时精确定位表格，注意：位置从0开始计数，-1表示操作所有表格。")]
        [property: DefaultValue(-1)]
        [property: JsonProperty(PropertyName = "InputSheetIndex")]
        public int inputSheetIndex;

        [ObservableProperty]
        [property: PropertyOrder(5)]
        [property: Browsable(true)]
        [property: Category("回填参数")]
        [property: DisplayName("条件列")]
        [property: Description("设置数据回填条件列，用于匹配回填数据的更新规则。")]
        [property: DefaultValue("")]
        [property: JsonProperty(PropertyName = "ConditionColIndex")]
        public string conditionColIndex;


        /// <summary>
        /// Starts as an empty list and is exposed only through InputRules, which has no change
        /// notification.
        /// </summary>
        private List<InputColumnDataRule> inputRules = [];


        /// <summary>
        /// 回填文件
        /// </summary>
        [ObservableProperty]
        [property: PropertyOrder(0)]
        [property: Category("回填参数")]
        [property: DisplayName("回填文件")]
        [property: Description("批量将源文件的数据根据回填规则填入选择的文件。")]
        [property: Browsable(true)]
        [property: DefaultValue("")]
        [property: JsonProperty(PropertyName = "InputFile")]
        [property: Editor(
            "CalraZo.Editor.ExcelFileOpenEditor, CalraZo.Editor, PublicKeyToken=741841825403d492",
           "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a"
        )]
        public string inputFile;
            

        /// <summary>
        /// The getter ignores the stored value and always reports true. The setter still writes to
        /// the base, so other code reading base state may see a different value.
        /// </summary>
        [JsonProperty(IsReference = true)]
        [Browsable(false)]
        public override bool KeepFormulas { get => true; set => base.KeepFormulas = value; }
        /// <summary>
        /// This is a pure pass-through, so only the label and category change and the stored value
        /// stays the base's.
        /// </summary>
        [DisplayName("源工作表位置")]
        [JsonProperty(IsReference = true)]
        [Category("回填参数")]
        public override int SheetIndex { get => base.SheetIndex; set => base.SheetIndex = value; }

        [Category("回填参数")]
        [JsonProperty(IsReference =true)]
        public override int StartRow { get => base.StartRow; set => base.StartRow = value; }

        [PropertyOrder(4)]
        [Browsable(true)]
        [Category("回填参数")]
        [DisplayName("数据回填规则")]
        [Description("设置数据回填规则，在满足匹配条件下，将更新规则中指定的列。")]
        [JsonConverter(typeof(CollectionJsonConvert<List<InputColumnDataRule>>))]
        [Editor(
            "CalraZo.Editor.InputColumnRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492",
            "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a"
        )]
        public List<InputColumnDataRule> InputRules
        {
            get => inputRules;
            // Stores whatever it is given, including null, with no copy.
            set => inputRules = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CheckParam(Action<string> initError)
        {
            // Returns true without calling initError or the base check, so every state of this
            // parameter passes validation.
            return true;
        }
    }
}
