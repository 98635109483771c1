/*
 * Holds the style and sheet settings of one output table: title and content background colors and
 * a sheet name. Each of these raises PropertyChanged when changed, so a bound editor refreshes.
 * The colors are nullable and go through a JSON color converter and the Windows Forms color
 * editor.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Core.Rules.QueryRules;
using CalraZo.Core.RuleInterface;
using CalraZo.Core.Rules.MergeReadRules;
using CalraZo.Utils;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace CalraZo.Core.Rules.Other;

/// <summary>
/// 数据输出格式的规则。
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[JsonObject]
public partial class OutputTable : DataRule, ISortableName
{
   
    /// <summary>
    /// Implements ISortableName by writing the table's position into DisplayName.
    /// </summary>
    public void SetSortName(int number)
    {
        // Number 3 yields "3.输出表格".
        DisplayName = number + ".输出表格";
    }

    /// <summary>
    /// Backing store for TitleBackgroundColor. Null means no color is chosen, and the DefaultValue
    /// attribute is metadata only and does not assign it.
    /// </summary>
    private Color? _titleBackgroundColor;
    /// <summary>
    /// 获取或则设置表格标题的背景颜色。
    /// </summary>
    [Description("输出表格的标题文字背景颜色。")]
    [Category("输出样式")]
    [DisplayName("标题背景颜色")]
    [DefaultValue(typeof(Color), "#FFD3D3D3")]
    [PropertyOrder(9)]
    [JsonProperty(PropertyName = "TitleBackgroundColor")]
    [JsonConverter(typeof(JsonColorConvert))]
    [Browsable(true)]
    [Editor("System.Drawing.Design.ColorEditor, System.Windows.Forms.Design, PublicKeyToken=b77a5c561934e089", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
    public virtual Color? TitleBackgroundColor
    {
        get { return _titleBackgroundColor; }
        set
        {
            // Lifted equality on Color? matches null only with null. System.Drawing.Color also
            // compares the known-color name, so an equal ARGB built another way still counts as a
            // change.
            if (_titleBackgroundColor != value)
            {
                _titleBackgroundColor = value;
                // This is raised only after the field holds the new value, so handlers that read
                // the property see it.
                OnPropertyChanged(nameof(TitleBackgroundColor));
            }
        }
    }

    private Color? _contentBackgroundColor;
    /// <summary>
    /// 获取或则设置表格内容到的背景颜色。
    /// </summary>
    [Description("输出表格的内容文字背景颜色。")]
    [Category("输出样式")]
    [DisplayName("内容背景颜色")]
    [DefaultValue(typeof(Color), "#FFFFFFFF")]
    [PropertyOrder(10)]
    [JsonProperty(PropertyName = "ContentBackgroundColor")]
    [JsonConverter(typeof(JsonColorConvert))]
    [Browsable(true)]
    [Editor("System.Drawing.Design.ColorEditor, System.Windows.Forms.Design, PublicKeyToken=b77a5c561934e089", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
    public virtual Color? ContentBackgroundColor
    {
        get { return _contentBackgroundColor; }
        set
        {
            // Same check as the title color, so reassigning an equal color sends no notification.
            if (_contentBackgroundColor != value)
            {
                _contentBackgroundColor = value;
                OnPropertyChanged(nameof(ContentBackgroundColor));
            }
        }
    }

    /// <summary>
    /// The toolkit generates a public SheetName property from this field, and the "Sheet1" default
    /// is display metadata.
    /// </summary>
    [ObservableProperty]
    [property: DisplayName("工作表名称")]
    [property: DefaultValue("Sheet1")]
    [property: Description("设置生成的Excel工作表名称。")]
    [property: Category("输出参数")]
    [property: JsonProperty(PropertyName = "SheetName")]
    [property: PropertyOrder(2)]
    [property: Browsable(true)]
    private string? _sheetName;


}
