/*
 * Carries the settings for comparing Excel file content: which sheet to compare, how differences
 * are marked in the output, and the list of original files compared against the base Files. The
 * CommunityToolkit generator turns each [ObservableProperty] field into a public property that
 * raises PropertyChanged, and the [property:] attributes are moved onto that generated property.
 * DestFiles is a plain property and raises no change notification.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using ParamConverters;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace CalraZo.Core.Params
{
    /// <summary>
    /// 文件内容比较参数类
    /// </summary>
    [TypeConverter(typeof(ParamExpandableConverter))]
    [JsonObject]
    public partial class FileCompareParam : MultiFileOutputQueryParam, IOutputParam, INotifyPropertyChanged
    {
        /// <summary>
        /// The default here is -1, which the description says means every sheet; values from 0 up
        /// pick a single sheet.
        /// </summary>
        [property: Description("设置Excel工作表位置，用于比较时精确定位表格，注意：位置从0开始计数,-1为比较所有工作表。")]
        [property: Browsable(true), Category("比较范围"), PropertyOrderAttribute(2), DefaultValue(-1), DisplayName("工作表"), JsonProperty(PropertyName = "SheetIndex")]
        [ObservableProperty]
        private int _sheetIndex = -1;

        [property: Description("比较结果的差异内容批注显示原始文件内容。")]
        [property: Category("输出参数"), DisplayName("显示差异内容批注"), PropertyOrderAttribute(3), TypeConverter(typeof(CoverOutputConverter)), JsonProperty(PropertyName = "IsAnnotations"), DefaultValue(true), Browsable(true)]
        [ObservableProperty]
        bool _isAnnotations = true;

        /// <summary>
        /// The field starts null; the DefaultValue attribute does not assign it and only informs
        /// the property grid.
        /// </summary>
        [property: DefaultValue(typeof(Color), "#FFFFFFE0")]
        [property: Description("比较结果的差异内容显示的背景颜色。")]
        [property: DisplayName("差异内容背景颜色"), Category("输出参数"), JsonProperty(PropertyName = "BackgroundColor"), JsonConverter(typeof(JsonColorConvert)), PropertyOrderAttribute(4), Browsable(true), Editor("System.Drawing.Design.ColorEditor, System.Windows.Forms.Design, PublicKeyToken=b77a5c561934e089", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
        [ObservableProperty]
        private Color? _backgroundColor;

        [Description("设置需要用于比较的原始文件列表。")]
        [Category("源文件"), DisplayName("原始文件列表"), Browsable(true), JsonProperty(PropertyName = "DestFiles")]
        [Editor("CalraZo.Editor.FileListEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
        [PropertyOrderAttribute(10)]
        public List<string> DestFiles
        {
            get => _destFiles;
            set
            {
                _destFiles = value;
            }
        }
        private List<string> _destFiles = [];
        public override bool CheckParam(Action<string> errorHandler)
        {
            return base.CheckParam(errorHandler);
        }

        public override string GetDescription()
        {
            // Joins both lists with commas, so Files [a.xlsx, b.xlsx] gives 【a.xlsx,b.xlsx】. An
            // empty list yields empty brackets, while a null DestFiles makes string.Join throw.
            return $"保留原始文件【{string.Join(",", base.Files)}】中的内容删除【{string.Join(",", DestFiles)}】";
        }
    }
}
