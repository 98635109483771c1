/*
 * Abstract base for content searches, adding a list of content-query rules on top of the sheet
 * query settings. It returns no description and leaves validation to the base.
 */
using CalraZo.Core.Rules.QueryRules;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using CalraZo.Base.Attributes;
using Newtonsoft.Json;
using CalraZo.Base;

namespace CalraZo.Core.Params
{
    [TypeConverter(typeof(ExpandableConverters.ParamExpandableConverter))]
    [JsonObject]
    public abstract class QueryParam : BaseSheetQueryParam
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public QueryParam()
        {

        }

        /// <summary>
        /// Starts as an empty list. Subclasses and the editor reach it only through QueryRules,
        /// whose setter does no null check.
        /// </summary>
        private List<ContentQueryRule> queryRules = [];

        [Browsable(true)]
        [Description("为当前规则添加用于匹配的规则列表，规则列表之间可以相互设置关系进行综合匹配。")]
        [Category("匹配规则")]
        [PropertyOrder(2)]
        [DisplayName("搜索规则")]
        [JsonConverter(typeof(CollectionJsonConvert<List<ContentQueryRule>>))]
        [Editor(
            "CalraZo.Editor.QueryRuleCollectionExtEditor, CalraZo.Editor, PublicKeyToken=741841825403d492",
            "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
        public List<ContentQueryRule> QueryRules
        {
            get => queryRules;
            set => queryRules = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetDescription()
        {
            // Always null, so callers must not assume description text exists.
            return null;
        }


        /// <summary>
        /// Checks what the base checks, the result output file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CheckParam(Action<string> initError)
        {
            // Adds no checks of its own, so the rules list may be empty or null and still pass
            // here.
            return base.CheckParam(initError);
        }
    }
}
