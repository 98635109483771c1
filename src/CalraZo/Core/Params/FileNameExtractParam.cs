/*
 * Describes a step that cuts values out of file names. It holds one list of OutputColumnBaseRule
 * items under the 截取规则 category, alongside the inherited output settings. CheckParam only
 * delegates to the base, and GetDescription returns null.
 */
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Core.Rules;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ExpandableConverters;
using Newtonsoft.Json;

namespace CalraZo.Core.Params
{
   [JsonObject]
   [TypeConverter(typeof(ParamExpandableConverter))]
   public class FileNameExtractParam : SingleContentOutputParam, IOutputParam, INotifyPropertyChanged
   {
      /// <summary>
      /// Empty by default. An empty list causes no failure in CheckParam, which only consults the
      /// base class.
      /// </summary>
      [JsonConverter(typeof(CollectionJsonConvert<List<OutputColumnBaseRule>>))]
      [Category("截取规则")]
      [Browsable(true)]
      [Editor("CalraZo.Editor.FileNameExtractRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
      [PropertyOrder(6)]
      [Description("为当前文件名读取参数添加用于截取的规则列表，系统依据设置的规则读取文件名数据。")]
      [DisplayName("规则列表")]
      public List<OutputColumnBaseRule> FileNameExtractRules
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
      public FileNameExtractParam()
      {
      }
   }
}
