/*
 * Holds the settings for turning row data into columns within one Excel sheet: the sheet index,
 * the row where the header ends, and the list of conversion rules. SheetIndex and StartRow are
 * generated observable properties saved under those JSON names.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Core.Rules;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace CalraZo.Core.Params
{
    /// <summary>
    /// 行数据转列参数
    /// </summary>
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    public partial class RowConvertColumnParam : MultiFileOutputQueryParam
    {

        /// <summary>
        /// The field starts at 0, which selects the first sheet; DefaultValue(-1) does not assign
        /// the field.
        /// </summary>
        [property: Description("设置Excel工作表位置，用于操作时精确定位表格，注意：位置从0开始计数。")]
        [property: PropertyOrderAttribute(2), Browsable(true), DisplayName("工作表位置"), DefaultValue(-1), JsonProperty(PropertyName = "SheetIndex"), Category("行列转换规则")]
        [ObservableProperty]
        private int _sheetIndex;

        /// <summary>
        /// Starts at 0 until set or loaded; with the header in row 1, the value to enter is 2, as
        /// the description says.
        /// </summary>
        [property: Description("设置Excel工作表表头结束行，用于操作时精确定位表格内容，如：表头在第一行，则表头结束行为2。")]
        [property: PropertyOrderAttribute(3), Browsable(true), DisplayName("表头结束行"), DefaultValue(2), JsonProperty(PropertyName = "StartRow"), Category("行列转换规则")]
        [ObservableProperty]
        private int _startRow;

        /// <summary>
        /// Rules are saved through CollectionJsonConvert and edited with
        /// ConvertRuleCollectionEditor; the property starts as an empty list until set or loaded.
        /// </summary>
        [Description("为当前行转列添加用于转换的规则列表。")]
        [PropertyOrderAttribute(5), Category("行列转换规则"), DisplayName("转换规则")
            ,Browsable(true)
            ,JsonConverter(typeof(CollectionJsonConvert<List<RowDataConvertRule>>))]
        [Editor("CalraZo.Editor.ConvertRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
        public List<RowDataConvertRule> ConvertRules { get; set; } = [];

        public override string GetDescription()
        {
            // The description uses a fixed phrase and does not list ConvertRules. Only the file
            // name is shown, so C:\data\in.xlsx appears as in.xlsx.
            string fieldsString = "当前行转列字段采用 配置的转换方式";
            return $"文件【{Path.GetFileName(base.FilePath)}】{fieldsString}。";
        }

    }
}
