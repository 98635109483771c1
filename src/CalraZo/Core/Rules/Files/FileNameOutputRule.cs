/*
 * Holds the settings for an output column that receives part of a file name, chosen by
 * ExtractMode, and builds a summary label for it. The mode is an observable property that is saved
 * as JSON and edited in a property grid. ToString starts with the output column taken from
 * FieldName and then appends one phrase for each known mode.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace CalraZo.Core.Rules.Files
{
    [JsonObject]
    [DisplayName("文件名截取")]
    [TypeConverter(typeof(ParamExpandableConverter))]
    public partial class FileNameOutputRule : OutputColumnBaseRule
    {
        /// <summary>
        /// Decides which part of the file name the column shows; ToString has a phrase for each of
        /// the four modes it handles.
        /// </summary>
        [ObservableProperty]
        [property: DefaultValue(FileNameExtractMode.NameWithOutExt)]
        [property: JsonProperty("ExtractMode")]
        [property: PropertyOrder(11)]
        [property: Description("表示文件名截取的数据类型。")]
        [property: Category("截取参数")]
        [property: Browsable(true)]
        [property: DisplayName("截取类型")]
        private FileNameExtractMode _extractMode;

        /// <summary>
        /// Builds the summary from the output column and the chosen extract mode, for example
        /// "输出:[5],扩展名".
        /// </summary>
        /// <summary>
        /// 输出列（列标题）。
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public string DesColIndex => FieldName;

        public override string ToString()
        {
            var strRes = new List<string>();
            strRes.Add($"输出:[{DesColIndex}]");
            // Each known mode appends one phrase, so the FilePath mode with column "5" gives
            // "输出:[5],路径/目录".
            switch (ExtractMode)
            {
                case FileNameExtractMode.NameWithOutExt:
                    {
                        strRes.Add($",目标文件名不带扩展名");
                        break;
                    }
                case FileNameExtractMode.FilePath:
                    {
                        strRes.Add($",路径/目录");
                        break;
                    }
                case FileNameExtractMode.FileName:
                    strRes.Add($",完整文件名");
                    break;
                case FileNameExtractMode.ExtName:
                    strRes.Add($",扩展名");
                    break;
                // Any other mode value adds nothing, and the label stays at the output column
                // alone, such as "输出:[5]".
                default:
                    break;
            }
            return string.Join("", strRes);
        }
    }
}
