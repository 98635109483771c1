/*
 * Configures a sheet-query step that reads text through a list of OutputColumnBaseRule items and
 * styles the output table with two optional background colors. It derives from BaseSheetQueryParam
 * rather than SingleContentOutputParam, so it declares its own pair of color properties with the
 * same JSON names, defaults and editors. CheckParam passes through to the base, and GetDescription
 * returns null.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Core.Rules;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ExpandableConverters;
using Color = System.Drawing.Color;
using Newtonsoft.Json;

namespace CalraZo.Core.Params
{
   [JsonObject]
   [TypeConverter(typeof(ParamExpandableConverter))]
   public partial class RuleTextParam : BaseSheetQueryParam
   {
      /// <summary>
      /// Created empty, so a new parameter has no read rules until some are added through the
      /// ReadTextRuleCollectionEditor named below.
      /// </summary>
      [JsonConverter(typeof(CollectionJsonConvert<List<OutputColumnBaseRule>>))]
      [Category("读取规则")]
      [Browsable(true)]
      [Editor("CalraZo.Editor.ReadTextRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
      [PropertyOrder(10)]
      [Description("为当前读取参数添加用于匹配的规则列表，系统依据设置的规则读取数据。")]
      [DisplayName("规则列表")]
      public List<OutputColumnBaseRule> ReadTexts
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get;
         [MethodImpl(MethodImplOptions.NoInlining)]
         set;
      } = [];

      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string GetDescription()
      {
         return null;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public override bool CheckParam(Action<string> messageCallback)
      {
         return base.CheckParam(messageCallback);
      }

      /// <summary>
      /// The nullable Color starts as null. The DefaultValue string is parsed through Color's type
      /// converter for designer use only and never assigns the field, while JsonColorConvert
      /// handles the JSON form.
      /// </summary>
      [ObservableProperty]
      [property: JsonProperty(PropertyName = "TitleBackgroundColor")]
      [property: DefaultValue(typeof(Color), "#FFD3D3D3")]
      [property: JsonConverter(typeof(JsonColorConvert))]
      [property: Editor("System.Drawing.Design.ColorEditor, System.Windows.Forms.Design, PublicKeyToken=b77a5c561934e089", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
      [property: Browsable(true)]
      [property: Category("输出样式")]
      [property: Description("输出表格的标题文字背景颜色。")]
      [property: PropertyOrder(9)]
      [property: DisplayName("标题背景颜色")]
      private Color? titleBackgroundColor;

      /// <summary>
      /// Assigning the generated ContentBackgroundColor property raises PropertyChanged, just as
      /// assigning TitleBackgroundColor does.
      /// </summary>
      [ObservableProperty]
      [property: DefaultValue(typeof(Color), "#FFFFFFFF")]
      [property: JsonProperty(PropertyName = "ContentBackgroundColor")]
      [property: JsonConverter(typeof(JsonColorConvert))]
      [property: Editor("System.Drawing.Design.ColorEditor, System.Windows.Forms.Design, PublicKeyToken=b77a5c561934e089", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
      [property: Browsable(true)]
      [property: Category("输出样式")]
      [property: PropertyOrder(10)]
      [property: Description("输出表格的内容文字背景颜色。")]
      [property: DisplayName("内容背景颜色")]
      private Color? contentBackgroundColor;

      [MethodImpl(MethodImplOptions.NoInlining)]
      public RuleTextParam()
      {
      }
   }
}
