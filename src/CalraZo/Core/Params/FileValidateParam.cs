/*
 * Settings for validating files: an output-producing query parameter that carries a list of
 * validation rules edited through a custom collection editor. It reports no description text.
 */
using CalraZo.Core.Rules.ContentValidateRule;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using CalraZo.Utils;
using CalraZo.Base;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;

namespace CalraZo.Core.Params
{
    [TypeConverter(typeof(ExpandableConverters.ParamExpandableConverter))]
    [JsonObject]
    public class FileValidateParam : SingleFileOutputQueryParam, IOutputParam, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as an empty list until it is assigned or deserialised.
        /// </summary>
        private List<ValidateRule> validateRules = [];

        /// <summary>
        /// Json.NET reads and writes this list through CollectionJsonConvert rather than its
        /// default handling.
        /// </summary>
        [PropertyOrder(6)]
        [Browsable(true)]
        [DisplayName("规则列表")]
        [Category("校验规则")]
        [Description("为当前校验参数添加用于校验的规则数据，系统依据设置的规则校验文件。")]
        [Editor(
            "CalraZo.Editor.ValidateRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492",
            "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a"
        )]
        [JsonConverter(typeof(CollectionJsonConvert<List<ValidateRule>>))]
        public List<ValidateRule> ValidateRules
        {
            get => validateRules;
            // Accepts null and keeps the given list instance as is.
            set => validateRules = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetDescription()
        {
            // Always returns null instead of text, so callers showing a description must allow for
            // null.
            return null;
        }
    }
}
