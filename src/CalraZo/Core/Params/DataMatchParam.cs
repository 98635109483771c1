/*
 * Configures a matching step from a match-file path and a list of TableMatchOutputRule entries, on
 * top of the shared output settings. The CommunityToolkit source generator turns the inputFile
 * field into an InputFile property that raises change notifications. CheckParam requires that path
 * to be non-blank in addition to whatever the base class checks.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Core.Rules.ContentMatchRules;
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
   public partial class DataMatchParam : SingleContentOutputParam, IOutputParam, INotifyPropertyChanged
   {
      [JsonConverter(typeof(CollectionJsonConvert<List<TableMatchOutputRule>>))]
      [Category("匹配规则")]
      [Browsable(true)]
      [Editor("CalraZo.Editor.MatchOutputTableCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
      [PropertyOrder(6)]
      [Description("为当前匹配参数添加用于匹配的规则列表，系统依据设置的规则输出数据。")]
      [DisplayName("规则列表")]
      public List<TableMatchOutputRule> OutputRules
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get;
         [MethodImpl(MethodImplOptions.NoInlining)]
         set;
      } = [];

      /// <summary>
      /// The property: attributes are copied onto the generated InputFile property, so the property
      /// grid and JSON both work with InputFile rather than with the field.
      /// </summary>
      [ObservableProperty]
      [property: Description("批量将源文件的数据根据匹配规则匹配选择的文件。")]
      [property: Category("匹配规则")]
      [property: Browsable(true)]
      [property: JsonProperty(PropertyName = "InputFile")]
      [property: PropertyOrder(0)]
      [property: Editor("CalraZo.Editor.ExcelFileOpenEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
      [property: DisplayName("匹配文件")]
      [property: DefaultValue("")]
      public string inputFile;

      [MethodImpl(MethodImplOptions.NoInlining)]
      public override bool CheckParam(Action<string> messageCallback)
      {
         // The message is reported before the base check runs, and the base check still runs
         // afterwards, so the caller gets every message in one pass. For InputFile "  " the
         // callback receives this message and the method returns false whatever the base returns.
         // messageCallback must be non-null here, because it is invoked directly.
         if (string.IsNullOrWhiteSpace(InputFile)) messageCallback("匹配文件必须设置。");
         return base.CheckParam(messageCallback) && !string.IsNullOrWhiteSpace(InputFile);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string GetDescription()
      {
         return null;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public DataMatchParam()
      {
      }
   }
}
