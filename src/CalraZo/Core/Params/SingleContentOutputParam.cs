/*
 * Abstract base for the single-content output parameters. It adds two optional background colors,
 * one for the title row and one for content rows, to what SingleFileOutputQueryParam provides. The
 * CommunityToolkit generator turns each private field into a public property that raises
 * PropertyChanged, and the property: attributes land on those generated properties for the
 * property grid and for JSON.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using ExpandableConverters;
using Newtonsoft.Json;

#nullable disable
namespace CalraZo.Core.Params
{
   /// <summary>
   /// 定义了指定工作表下的输出参数，用于执行输出匹配时读取表格操作。
   /// </summary>
   [JsonObject]
   [TypeConverter(typeof(ParamExpandableConverter))]
   public abstract partial class SingleContentOutputParam : SingleFileOutputQueryParam
   {
      /// <summary>
      /// 标题行背景色
      /// </summary>
      [ObservableProperty]
      [property: JsonProperty(PropertyName = "TitleBackgroundColor")]
      [property: PropertyOrder(9)]
      [property: JsonConverter(typeof(JsonColorConvert))]
      [property: Browsable(true)]
      [property: Editor("System.Drawing.Design.ColorEditor, System.Windows.Forms.Design, PublicKeyToken=b77a5c561934e089", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
      [property: Category("输出样式")]
      [property: Description("输出表格的标题文字背景颜色。")]
      [property: DefaultValue(typeof(Color), "#FFD3D3D3")]
      [property: DisplayName("标题背景颜色")]
      private Color? titleBackgroundColor;

      /// <summary>
      /// 内容行背景色
      /// </summary>
      [ObservableProperty]
      [property: JsonProperty(PropertyName = "ContentBackgroundColor")]
      [property: PropertyOrder(10)]
      [property: JsonConverter(typeof(JsonColorConvert))]
      [property: Browsable(true)]
      [property: Editor("System.Drawing.Design.ColorEditor, System.Windows.Forms.Design, PublicKeyToken=b77a5c561934e089", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
      [property: Category("输出样式")]
      [property: Description("输出表格的内容文字背景颜色。")]
      [property: DefaultValue(typeof(Color), "#FFFFFFFF")]
      [property: DisplayName("内容背景颜色")]
      private Color? contentBackgroundColor;

      /// <summary>
      /// Protected, so only derived parameter types can construct it. Both colors stay null until
      /// they are set or deserialized, since DefaultValue assigns nothing.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected SingleContentOutputParam()
      {
      }
   }
}
