/*
 * Defines a URL-reading regex rule with a built-in default pattern.
 */
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ContentReadRules;
/// <summary>
/// 网址URL规则。
/// </summary>
/// <seealso cref="MatchRule" />
[TypeConverter(typeof(ParamExpandableConverter))]
[DisplayName("URL网址读取规则(&W)")]
[JsonObject]
public class WebSiteRule: RegexReadRule
{
    /// <summary>
    /// <see cref="WebSiteRule"/>类的新实例。
    /// </summary>
    public WebSiteRule()
    {

    }

    /// <summary>
    /// 规则表达式。
    /// </summary>
    private string? _regexText;

    /// <summary>
    /// 规则表达式
    /// </summary>
    [Browsable(true)]
    [PropertyOrder(2)]
    [JsonProperty(IsReference = true)]
    [DisplayName("规则表达式")]
    [Description("可读取内容示例：访问我们的网站http://www.example.com或者https://secure.example.com/path也可以通过ftp://files.example.com下载文件。")]
    public override string? RegexText
    {
        get =>(_regexText??= @"(?<=http(s?)://)([/\w\s.%()]+)\b");
        // Setting null brings the default back on the next read.
        set=> _regexText = value;
    }
}
