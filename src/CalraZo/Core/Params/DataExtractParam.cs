/*
 * Has the same shape as DataExtractDocParam but is bound to a different rule editor. It holds one
 * list of OutputColumnBaseRule items serialized through CollectionJsonConvert, passes validation
 * straight to the base class and returns a null description.
 */
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Core.Rules;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using ExpandableConverters;

namespace CalraZo.Core.Params
{
   [JsonObject]
   [TypeConverter(typeof(ParamExpandableConverter))]
   public class DataExtractParam : SingleContentOutputParam, IOutputParam, INotifyPropertyChanged
   {
      /// <summary>
      /// Starts as an empty list and is serialized through CollectionJsonConvert. The editor string
      /// names DataReadRuleCollectionEditor, so this parameter opens a different editor from the
      /// one the document variant uses.
      /// </summary>
      [Category("读取规则")]
      [Browsable(true)]
      [JsonConverter(typeof(CollectionJsonConvert<List<OutputColumnBaseRule>>))]
      [Editor("CalraZo.Editor.DataReadRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
      [PropertyOrder(6)]
      [Description("为当前读取参数添加用于匹配的规则列表，系统依据设置的规则读取数据。")]
      [DisplayName("规则列表")]
      public List<OutputColumnBaseRule> ValueReadDataRules
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get;
         [MethodImpl(MethodImplOptions.NoInlining)]
         set;
      } = [];

      [MethodImpl(MethodImplOptions.NoInlining)]
      public override bool CheckParam(Action<string> messageCallback)
      {
         return base.CheckParam(messageCallback);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string GetDescription()
      {
         return null;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public DataExtractParam()
      {
      }
   }
}
