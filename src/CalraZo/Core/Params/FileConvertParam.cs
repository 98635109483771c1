/*
 * Describes a batch conversion of the base Files into another file format, chosen by the inherited
 * FileTypeCode.
 */
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Core.Global;
using System.ComponentModel;
using System.Drawing.Design;

namespace CalraZo.Core.Params
{
    /// <summary>
    /// 文件转换参数类
    /// </summary>
    [TypeConverter(typeof(ParamExpandableConverter))]
    [JsonObject]
    public class FileConvertParam : MultiFileOutputQueryParam
    {
        public override string GetDescription()
        {
            // The target format name is looked up in GlobalValue.FileTypeDict by FileTypeCode.
            return $"批量转换文件【{string.Join(",", base.Files)}】为【{GlobalValue.FileTypeDict[base.FileTypeCode]}】格式";
        }
    }
}
