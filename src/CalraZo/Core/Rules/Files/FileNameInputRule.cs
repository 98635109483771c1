/*
 * Reads a file name or its extension from one cell of a spreadsheet row, with settings that are
 * saved as JSON and edited in a property grid. Read uses ColIndex to pick the column when it is
 * set and the caller's column number otherwise, takes the trimmed cell text, and cuts it down to
 * the extension when FilePathType is ExtName. ToString builds the short summary label from
 * ColIndex and Desc. Neither Read nor ToString uses the non-browsable properties.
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
using NPOI.SS.UserModel;

namespace CalraZo.Core.Rules.Files
{
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    [RuleProvider(typeof(FileNameInputProviders.FileNameDataInput))]
    public partial class FileNameInputRule : DataRule
    {
        /// <summary>
        /// 拼接文件路径串
        /// </summary>
        [ObservableProperty]
        [property: PropertyOrder(1)]
        [property: DefaultValue("")]
        [property: Category("取值参数")]
        [property: DisplayName("文件名取值列")]
        [property: JsonProperty("ColIndex")]
        [property: Browsable(true)]
        [property: Description("指定组成文件路径的取值列索引。")]
        private string _colIndex;

        /// <summary>
        /// Selects what Read returns: ExtName keeps only the extension, and any other value returns
        /// the whole trimmed cell text.
        /// </summary>
        [ObservableProperty]
        [property: DefaultValue(FilePathType.FileNameOrPath)]
        [property: DisplayName("文件路径类型")]
        [property: Category("取值参数")]
        [property: Browsable(true)]
        [property: PropertyOrder(2)]
        [property: JsonProperty("FilePathType")]
        [property: Description("表示该数据是文件名路径或者是文件扩展名。")]
        private FilePathType _filePathType;

        /// <summary>
        /// Builds the one-line summary shown for the rule, for example "列:[3]值,描述:说明" when ColIndex
        /// is "3" and Desc is "说明".
        /// </summary>
        /// <summary>
        /// 规则说明。
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public string Desc => Description;

        [Browsable(false)]
        public string FileAlias { get; set; } = string.Empty;

        [Browsable(false)]
        public int Number { get; set; }

        [Browsable(false)]
        public List<FileNameInputRule> FileNameParams { get; set; } = [];

        [Browsable(false)]
        public string ColName { get; set; }

        [Browsable(false)]
        public int Row { get; set; }

        [Browsable(false)]
        public string Suffix { get; set; }

        /// <summary>
        /// 读取行中 <see cref="ColIndex"/> 列（未设置时为 colNum 列）的文件名或扩展名。
        /// </summary>
        public object Read(IRow row, int colNum)
        {
            // A blank or whitespace ColIndex falls back to colNum; otherwise the text goes through
            // MatchHelper.LetterToNumber.
            var col = string.IsNullOrWhiteSpace(ColIndex) ? colNum : Core.Providers.MatchHelper.LetterToNumber(ColIndex);
            // A null row or a missing cell gives a null value instead of an exception.
            var value = row?.GetCell(col)?.ToString()?.Trim();
            // Path.GetExtension keeps the leading dot, so "a.pdf" gives ".pdf" and a name without
            // a dot gives an empty string.
            return FilePathType == FilePathType.ExtName ? Path.GetExtension(value) : value;
        }

        public override string ToString()
        {
            List<string> strRes = new List<string>();
            strRes.Add($"列:[{ColIndex}]");
            strRes.Add($"值");
            // Without a description the label ends at "值", for example "列:[B]值".
            if (string.IsNullOrWhiteSpace(Desc) is false)
            {
                strRes.Add($",描述:{Desc}");

            }
            return string.Join("", strRes);
        }
    }
}
