/*
 * Holds the settings for a file-content search: the search rules it inherits, plus how results are
 * written out, whether header rows are copied, whether a row is added for each file name, a
 * keyword and key column that find a header of varying height, and the highlight colour. Each
 * private field marked ObservableProperty becomes a generated public property that raises change
 * notifications. The property-targeted attributes are placed on that property, where the property
 * grid and Json.NET read them. Validation is handed entirely to the base chain.
 */
using NPOI.OpenXmlFormats.Dml;
using Newtonsoft.Json;
using CalraZo.Core.Rules.QueryRules;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using CalraZo.Base.Attributes;
using CommunityToolkit.Mvvm.ComponentModel;

namespace CalraZo.Core.Params
{
    [JsonObject]
    [TypeConverter(typeof(ExpandableConverters.ParamExpandableConverter))]
    public partial class FileContentQueryParam : QueryParam
    {
        /// <summary>
        /// DefaultValue only tells the grid and its reset what counts as the default. It does not
        /// assign the field, so a new instance starts at the enum's zero value until the value is
        /// set or loaded.
        /// </summary>
        [ObservableProperty]
        [property: PropertyOrder(11)]
        [property: Browsable(true)]
        [property: Category("输出参数")]
        [property: DisplayName("搜索结果输出模式")]
        [property: Description("文件内容搜索结果输出模式。0：一个文件多个工作表、1：一个文件一个工作表")]
        [property: DefaultValue(ResultOutputMode.OneFileOneSheet)]
        [property: JsonProperty(PropertyName = "ResultMode")]
        private ResultOutputMode resultMode;

        [ObservableProperty]
        [property: PropertyOrder(11)]
        [property: Browsable(true)]
        [property: Category("输出参数")]
        [property: DisplayName("表头拷贝模式")]
        [property: Description("表头拷贝模式。0：不拷贝表头、1：只拷贝第一个文件表头、2：拷贝所有文件表头")]
        [property: DefaultValue(TableHeadCopyMode.No)]
        [property: JsonProperty(PropertyName = "HeadCopyMode")]
        private TableHeadCopyMode headCopyMode;

        /// <summary>
        /// The field starts false even though DefaultValue says true. A freshly constructed object
        /// therefore differs from the grid's default until the value is set or deserialised.
        /// </summary>
        [ObservableProperty]
        [property: PropertyOrder(7)]
        [property: Browsable(true)]
        [property: Category("输出参数")]
        [property: DisplayName("是否生成文件名行")]
        [property: Description("搜索结果是否为每个文件名生成一行。")]
        [property: DefaultValue(true)]
        [property: TypeConverter(typeof(ParamConverters.CoverOutputConverter))]
        [property: JsonProperty(PropertyName = "IsFileNameRow")]
        private bool isFileNameRow;



        /// <summary>
        /// Per its description, this keyword works with EndHeadColIndex to find where the header
        /// ends when its row count varies. It is stored as text under the JSON name EndHeadKeyword.
        /// </summary>
        [property: Browsable(true)]
        [ObservableProperty]
        [property: Description("工作表表头行数不确定时，可以设置表头关键字和关键列动态确定表头。")]
        [property: PropertyOrder(5)]
        [property: Category("表头(动态)参数")]
        [property: DisplayName("表头关键字")]
        [property: DefaultValue("")]
        [property: JsonProperty(PropertyName = "EndHeadKeyword")]
        private string endHeadKeyword;


        /// <summary>
        /// The column is kept as a string rather than a number and is serialised under
        /// EndHeadColIndex.
        /// </summary>
        [property: Browsable(true)]
        [ObservableProperty]
        [property: Description("工作表表头行数不确定时，可以设置表头关键字和关键列动态确定表头。")]
        [property: PropertyOrder(4)]
        [property: Category("表头(动态)参数")]
        [property: DisplayName("表头关键列")]
        [property: DefaultValue("")]
        [property: JsonProperty(PropertyName = "EndHeadColIndex")]
        private string endHeadColIndex;


        /// <summary>
        /// Because the field is nullable, it starts null rather than at the DefaultValue colour.
        /// The grid parses that text only for display and reset, and JsonColorConvert handles JSON
        /// reading and writing.
        /// </summary>
        [property: Browsable(true)]
        [property: Category("输出参数")]
        [property: PropertyOrder(9)]
        [ObservableProperty]
        [property: Description("查询结果关键的背景颜色。")]
        [property: Editor("System.Drawing.Design.ColorEditor, System.Windows.Forms.Design, PublicKeyToken=b77a5c561934e089", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
        [property: DisplayName("查询结果背景颜色")]
        [property: JsonProperty(PropertyName = "BackgroundColor")]
        [property: JsonConverter(typeof(CalraZo.Base.JsonColorConvert))]
        [property: DefaultValue(typeof(Color), "#FFFFFFE0")]
        private Color? backgroundColor;



        /// <summary>
        /// Checks what the base checks, the result output file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CheckParam(Action<string> initError)
        {
            // Passes initError through unchanged, so any messages come from the base and the
            // result is exactly the base's.
            return base.CheckParam(initError);
        }
    }
}
