using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace CalraZo.Core.Rules.Files
{
    [JsonObject]
    [DisplayName("目标文件名取值规则")]
    [TypeConverter(typeof(ParamExpandableConverter))]
    [RuleProvider(typeof(FileNameInputProviders.FileNameDataInput))]
    public partial class TargeFileNameInputRule : FileNameInputRule
    {
    }
}
