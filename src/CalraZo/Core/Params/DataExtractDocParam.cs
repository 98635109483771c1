/*
 * Holds a configurable list of column rules for a document data-extraction step, on top of the
 * output settings inherited from SingleContentOutputParam. CheckParam adds no checks of its own
 * and defers entirely to the base class, and GetDescription returns null.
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
   public class DataExtractDocParam : SingleContentOutputParam, IOutputParam, INotifyPropertyChanged
   {
      /// <summary>
      /// Initialized to a new empty list, so code reading the rules can enumerate it without a null
      /// check. The editor is named by an assembly-qualified string, so the editor type is resolved
      /// only when a designer asks for it.
      /// </summary>
      [JsonConverter(typeof(CollectionJsonConvert<List<OutputColumnBaseRule>>))]
      [Category("读取规则")]
      [Editor("CalraZo.Editor.DataReadDocRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
      [Browsable(true)]
      [Description("为当前读取参数添加用于匹配的规则列表，系统依据设置的规则读取数据。")]
      [PropertyOrder(6)]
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
      public DataExtractDocParam()
      {
      }
   }
}
