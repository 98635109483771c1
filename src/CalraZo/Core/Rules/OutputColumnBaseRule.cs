/*
 * Abstract base for rules that describe one output column of a generated Excel file. It keeps the
 * column title and horizontal alignment in backing fields, and both setters route writes through
 * the inherited SetProperty with the field passed by reference. The Excel cell type is read-only
 * and fixed to text here, and derived rules override it. SetSortName is a virtual hook left empty.
 */
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace CalraZo.Core.Rules;

/// <summary>
/// 写入Excel文件的规则
/// </summary>
[JsonObject]
[TypeConverter(typeof(ParamExpandableConverter))]
public abstract partial class OutputColumnBaseRule : DataRule, ISortableName
{
    /// <summary>
    /// 列标题
    /// </summary>
    protected string? fieldName;

    /// <summary>
    /// 水平对齐方式
    /// </summary>
    HAlignment hAlignment;

    /// <summary>
    /// 设置排序号以确定属性在Property中的顺序
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void SetSortName(int index)
    {
        
    }

    /// <summary>
    /// 列标题
    /// </summary>
    [DefaultValue("")]
    [DisplayName("表格列名")]
    [JsonProperty(PropertyName = "FieldName")]
    [PropertyOrder(1), Category("输出参数")]
    [Description("设置Excel文件读取后保存的字段，将用于生成文件的表头。")]
    [Browsable(true)]
    public virtual string? FieldName
    {
        // The getter returns the backing field unchanged; OutputColumnRule's override passes
        // through to it.
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return fieldName;
        }
        set
        {
            // OutputColumnRule's override of FieldName delegates its setter to this one, so writes
            // from either class pass through this same SetProperty call on fieldName.
            SetProperty(ref fieldName, value);
        }
    }

    /// <summary>
    /// 水平对齐方式
    /// </summary>
    [DisplayName("水平对齐")]
    [DefaultValue(HAlignment.General)]
    [PropertyOrder(11), Category("输出参数")]
    [Description("表示生成的Excel文件中列的水平对齐方式。")]
    [Browsable(true)]
    [JsonProperty(PropertyName = "HAlignment")]
    public virtual HAlignment HAlignment
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return hAlignment;
        }
        set
        {
            SetProperty(ref hAlignment, value);
        }
    }

    /// <summary>
    /// 对应Excel文件中的数据类型，参见<seealso cref="FieldValueType"/>
    /// </summary>
    [Browsable(false)]
    [JsonIgnore]
    [IgnoreDataMember]
    public virtual FieldValueType ValueType
    {
        // Has no setter and is kept out of JSON and data-contract serialization; OutputColumnRule
        // overrides it, mapping for example ColumnFieldType.Number to NUMERIC and any unmapped
        // type back to STRING.
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {return FieldValueType.STRING;
        }
    }
}
