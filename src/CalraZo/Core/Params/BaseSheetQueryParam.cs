/*
 * An abstract base for parameters that act on the sheets of one Excel file, extending the
 * single-file output parameters with three settings: a sheet position where -1 means every sheet,
 * a header end row (2 for a one-row header), and whether formulas are kept. Attributes give each
 * setting its property-grid category, order, default and JSON name. The description and the
 * validation both build on the base class.
 */
using ExpandableConverters;
using Newtonsoft.Json;
using ParamConverters;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Core.ParamInterface;
using System.ComponentModel;

namespace CalraZo.Core.Params
{
    /// <summary>
    /// 基础单文件文件多表操作参数
    /// </summary>
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    public abstract class BaseSheetQueryParam : SingleFileOutputQueryParam, IQueryParam, ISingleFileOutputParam
    {

        /// <summary>
        /// 工作表位置，-1表示所有表格
        /// </summary>
        [Browsable(true), PropertyOrderAttribute(2), DefaultValue(-1), Category("匹配规则"), JsonProperty(PropertyName = "SheetIndex")]
        [Description("设置Excel工作表位置，用于操作时精确定位表格，注意：位置从0开始计数，-1表示操作所有表格。")]
        [DisplayName("工作表位置")]
        public virtual int SheetIndex { get; set; } = -1;


        /// <summary>
        /// 表头结束行
        /// </summary>
        [Description("设置Excel工作表表头结束行，用于操作时精确定位表格内容，如：表头在第一行，则表头结束行为2。")]
        [Browsable(true), PropertyOrderAttribute(3), DefaultValue(2), Category("表头(固定)参数"), JsonProperty(PropertyName = "StartRow")]
        [DisplayName("表头结束行")]
        public virtual int StartRow { get; set; } = 2;

        /// <summary>
        /// 结果是否保留单元格的公式
        /// </summary>
        [Description("结果是否保留单元格的公式。")]
        [DisplayName("是否保留公式"), TypeConverter(typeof(CoverOutputConverter))]
        [DefaultValue(true)]
        [Category("输出参数")]
        [Browsable(true), PropertyOrderAttribute(2), JsonProperty(PropertyName = "KeepFormulas")]
        public virtual bool KeepFormulas { get; set; } = true;



        /// <summary>
        /// Uses only the file name of FilePath, without its directory.
        /// </summary>
        public override string GetDescription()
        {
            // For example, a FilePath of C:\data\a.xlsx gives 文件【a.xlsx】. A null FilePath makes
            // Path.GetFileName return null, which leaves the brackets empty.
            return $"文件【{Path.GetFileName(FilePath)}】";
        }
        /// <summary>
        /// 检查参数有效性
        /// </summary>
        /// <param name="errorHandler">输出的错误信息处理器</param>
        public override bool CheckParam(Action<string> errorHandler)
        {
            // The three settings add no checks of their own, so the result is whatever the base
            // check returns.
            return base.CheckParam(errorHandler);
        }
    }
}
