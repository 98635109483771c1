/*
 * Holds the settings for splitting one Excel sheet into several output tables, written either as
 * sheets of one file or as separate files. Each SplitOutputTable names a target file and sheet,
 * the fields copied into it and optional key fields. CheckParam rejects a target file and sheet
 * pair that appears more than once without key fields, and GetDescription lists the split mode and
 * every table.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Base.Extensions;
using CalraZo.Core.Rules.Other;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace CalraZo.Core.Params
{
    /// <summary>
    /// 列拆分规则
    /// </summary>
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    [DisplayName("列拆分规则")]
    public partial class SplitColumnsParam : MultiFileOutputQueryParam
    {


        [property: Category("输出参数")]
        [property: DisplayName("拆分模式")]
        [property: Description("Excel文件内容拆分模式。0：拆分至一个文件多个工作表，1： 折分至多个文件一个工作表")]
        [property: PropertyOrderAttribute(5)]
        [property: Browsable(true)]
        [property: DefaultValue(SplitMode.OneFileMultiSheet)]
        [property: JsonProperty(PropertyName = "SplitMode")]
        [ObservableProperty]
        private SplitMode _splitMode = SplitMode.OneFileMultiSheet;

        /// <summary>
        /// Starts at 0, the first sheet, which matches its DefaultValue.
        /// </summary>
        [property: Description("设置Excel工作表位置，用于拆分时精确定位表格，注意：位置从0开始计数。")]
        [property: PropertyOrderAttribute(2), Browsable(true), DisplayName("工作表位置"), DefaultValue(0), JsonProperty(PropertyName = "SheetIndex"), Category("拆分规则")]
        [ObservableProperty]
        int _sheetIndex;

        [property: Description("设置Excel工作表表头结束行，用于操作时精确定位表格内容，如：表头在第一行，则表头结束行为2。")]
        [property: PropertyOrderAttribute(3), Browsable(true), DisplayName("表头结束行"), DefaultValue(2), JsonProperty(PropertyName = "StartRow"), Category("拆分规则")]
        [ObservableProperty]
        int _startRow;

        [Description("使用设置的表拆分参数拆分源表。")]
        [PropertyOrderAttribute(5), Browsable(true), DisplayName("表拆分参数"), Category("拆分规则")
            , Editor("CalraZo.Editor.SplitOutputTableCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")
            , JsonConverter(typeof(CollectionJsonConvert<List<SplitOutputTable>>))]
        public List<SplitOutputTable> Tables { get; set; } = [];

        /// <summary>
        /// An empty Tables list passes. Otherwise entries are grouped by FileName and SheetName,
        /// and validation stops at the first group that fails, after reporting it through
        /// errorHandler.
        /// </summary>
        public override bool CheckParam(Action<string> errorHandler)
        {
            if (Tables.Any())
            {
                var fileWithSheets = from p in Tables
                                     group p by new { p.FileName, p.SheetName } into g
                                     select new { g.Key, Count = g.Count() };
                foreach (var item in fileWithSheets)
                {
                    var c = item.Count;
                    // Only the first entry of each group is checked. A null KeyFields counts as
                    // empty, and duplicates are dropped, so [Id, Id] counts as one key.
                    var keyFields = Tables.FirstOrDefault(p => p.FileName == item.Key.FileName && p.SheetName == item.Key.SheetName)?.KeyFields ?? [];
                    keyFields = keyFields.Distinct().ToList();

                    // For example, two entries for file A and sheet S1, where the first has no key
                    // fields, give c = 2 and keyFields.Count = 0, so the error says S1 was used 2
                    // times without split fields.
                    if (c > 1 && keyFields.Count == 0)
                    {
                        errorHandler($"文件{item.Key.FileName}中拆分参数配置错误：\"{item.Key.SheetName}\"表使用了{c}次，但未配置拆分字段");
                        return false;
                    }
                }
            }
            return true;
        }
        public override string GetDescription()
        {
            var sb = base.GetDescription().BuilderAppendLine($"拆分模式：{SplitMode}");
            foreach (var item in Tables)
            {
                sb.BuilderAppend($"\t拆分参考原始表{item.SheetName}，复制的字段：{string.Join(",", item.ExpandFields)}");
                // KeyFields may be null or empty; in that case the split-field part is left out of
                // that table's line.
                if (item.KeyFields?.Any() == true)
                {
                    sb.BuilderAppend($"，拆分字段：{string.Join(",", item.KeyFields)}");
                }
                sb.BuilderAppendLine();
            }
            return sb.ToString();
        }
    }
}
