/*
 * Holds the list of merge rules for a file merge task and exposes it to the property grid and JSON
 * settings; its validation accepts any configuration.
 */
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CalraZo.Core.Rules.ReadDataRules;

using CalraZo.Base;
using System.Drawing.Design;

namespace CalraZo.Core.Params
{
    /// <summary>
    /// 文件合并规则
    /// </summary>
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    public class ContentMergeRule : BaseSheetQueryParam
    {
        [DisplayName("合并规则")]
        [Description("为当前文件合并参数添加用于合并的规则列表，系统依据设置的规则合并数据。")]
        [Category("合并规则")]
        [PropertyOrderAttribute(6), Browsable(true)]
        [JsonProperty(PropertyName = "MergeRules")]
        public List<MergeContentReadRule> MergeRules { get; set; }

        /// <summary>
        /// Always returns true without calling errorHandler, so a null or empty MergeRules list
        /// passes.
        /// </summary>
        public override bool CheckParam(Action<string> errorHandler)
        {
            return true;
        }
    }
}
