/*
 * Configures a copy-or-cut file operation driven by a worksheet: which operation mode to use,
 * which sheet to read, where content starts, and two rule lists that read the source and target
 * file names. The three scalar settings are generated observable properties, while the two rule
 * lists are plain auto-properties. SheetIndex counts from 0, and StartRow is the row after the
 * header, so per its description a header on row 1 gives 2. CheckParam adds nothing beyond the
 * base, and GetDescription returns null.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Core.Rules.Files;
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
   public partial class FileOperationParam : SingleContentOutputParam, IOutputParam, INotifyPropertyChanged
   {
      /// <summary>
      /// Generated as OperationMode. DefaultValue only tells designers and serializers which value
      /// counts as the default; it does not assign the field, which starts as the enum's zero
      /// value.
      /// </summary>
      [ObservableProperty]
      [property: JsonProperty(PropertyName = "OperationMode")]
      [property: PropertyOrder(2)]
      [property: Browsable(true)]
      [property: Category("操作参数")]
      [property: Description("选择文件操作方式为复制操作或者剪切操作。")]
      [property: DefaultValue(FileProcessMode.Copy)]
      [property: DisplayName("文件操作模式")]
      private FileProcessMode operationMode;

      /// <summary>
      /// 读取表格位置
      /// </summary>
      [ObservableProperty]
      [property: PropertyOrder(2)]
      [property: Browsable(true)]
      [property: Category("读取参数")]
      [property: JsonProperty(PropertyName = "SheetIndex")]
      [property: Description("设置Excel工作表位置，用于操作时精确定位表格，注意：位置从0开始计数。")]
      [property: DefaultValue(0)]
      [property: DisplayName("工作表位置")]
      private int sheetIndex;

      /// <summary>
      /// 表头结束行位置
      /// </summary>
      [ObservableProperty]
      [property: JsonProperty(PropertyName = "StartRow")]
      [property: PropertyOrder(3)]
      [property: Browsable(true)]
      [property: Category("读取参数")]
      [property: Description("设置Excel工作表表头结束行，用于操作时精确定位表格内容，如：表头在第一行，则表头结束行为2。")]
      [property: DefaultValue(2)]
      [property: DisplayName("表头结束行")]
      private int startRow;

      /// <summary>
      /// Source and target names come from separate lists with separate editors, so each side is
      /// read by its own rules. Both lists start empty.
      /// </summary>
      [JsonConverter(typeof(CollectionJsonConvert<List<FileNameInputRule>>))]
      [DisplayName("源文件名读取规则")]
      [Description("用于从Excel工作表中读取源文件名及路径数据的规则。")]
      [Category("读取参数")]
      [Browsable(true)]
      [PropertyOrder(4)]
      [Editor("CalraZo.Editor.FileNameReadSrcRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
      public List<FileNameInputRule> SrcFileReadRules
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get;
         [MethodImpl(MethodImplOptions.NoInlining)]
         set;
      } = [];

      [JsonConverter(typeof(CollectionJsonConvert<List<FileNameInputRule>>))]
      [DisplayName("目标文件名读取规则")]
      [Description("用于从Excel工作表中读取目标文件名及路径数据的规则。")]
      [Browsable(true)]
      [Category("读取参数")]
      [PropertyOrder(6)]
      [Editor("CalraZo.Editor.FileNameReadTargetRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
      public List<FileNameInputRule> TargetFileReadRules
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get;
         [MethodImpl(MethodImplOptions.NoInlining)]
         set;
      } = [];

      /// <summary>
      /// Passes the callback straight to the base. Neither the sheet position, the start row nor
      /// the two rule lists are range-checked or emptiness-checked here.
      /// </summary>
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
      public FileOperationParam()
      {
      }
   }
}
