using System;
using System.Drawing;
using NPOI.SS.UserModel;
using CalraZo.Core.RuleInterface;
using CalraZo.Core.Rules.ContentReplaceRules;
using CalraZo.Styles;

namespace CalraZo.Core.Providers
{
    /// <summary>
    /// 内容替换抽象Provider
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class ContentReplaceProvider<T> : IContentReplaceProvider
        where T : ReplaceRule
    {
        /// <summary>
        /// 替换规则
        /// </summary>
        private T _rule;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="rule">替换规则</param>
        protected ContentReplaceProvider(T rule)
        {
            // The rule is assigned through the virtual property, so a subclass that overrides Rule
            // sees this call during construction, before its own constructor body runs.
            Rule = rule;
        }

        /// <summary>
        /// 替换方法
        /// </summary>
        /// <param name="row">excel文件行</param>
        /// <param name="cell">excel文件列</param>
        /// <returns>替换是否成功</returns>
        public abstract bool ReplaceContent(IRow row, ICell cell);

        /// <summary>
        /// 获取或设置替换规则
        /// </summary>
        public virtual T Rule
        {
            get => _rule;
            set => _rule = value;
        }

        /// <summary>
        /// 虚方法，指定替换后文本颜色
        /// </summary>
        /// <param name="row">excel文件行</param>
        /// <param name="cell">excel文件列</param>
        protected virtual void SetColor(IRow row, ICell cell)
        {
            SetColor(row, cell, Rule.BackgroundColor);
        }
        
        /// <summary>
        /// 虚方法，指定替换后文本颜色
        /// </summary>
        /// <param name="row">excel文件行</param>
        /// <param name="cell">excel文件列</param>
        /// <param name="color">颜色</param>
        protected virtual void SetColor(IRow row, ICell cell, Color? color)
        {
            // Each coloured cell gets its own copy of its style, so other cells sharing the style
            // keep their look.
            if (color is not { } c || cell == null) return;
            var style = row.Sheet.Workbook.CreateCellStyle();
            style.CloneStyleFrom(cell.CellStyle);
            cell.CellStyle = style.SetFillColor(c, row.Sheet.Workbook);
        }

        /// <summary>
        /// 设置替换后的列文本值
        /// </summary>
        /// <param name="cell">excel列</param>
        /// <param name="value">替换后列值</param>
        /// <typeparam name="TValue">替换后列值的数据类型</typeparam>
        protected void SetCellValue<TValue>(ICell cell, TValue value)
        {
            if (value != null)
            {
                switch (value.GetType().Name)
                {
                    case "Int32":
                        // Dispatch is by the runtime type name, so a value typed as object or a
                        // generic parameter still lands in the matching overload; the double cast
                        // through object is what lets a TValue be unboxed to a concrete type.
                        cell.SetCellValue((int)(object)value);
                        break;

                    case "String":
                        cell.SetCellValue((string)(object)value);
                        break;

                    case "Double":
                        cell.SetCellValue((double)(object)value);
                        break;

                    case "DateTime":
                        cell.SetCellValue((DateTime)(object)value);
                        break;

                    case "Boolean":
                        cell.SetCellValue((bool)(object)value);
                        break;

                    // Any other type, such as long, decimal or float, falls through and leaves
                    // the cell unchanged unless it is a rich text string.
                    default:
                        if (value is IRichTextString richText)
                        {
                            cell.SetCellValue(richText);
                        }
                        break;
                }
            }
            else
            {
                // A null value blanks the cell through the string overload rather than leaving the
                // old content in place.
                cell.SetCellValue((string)null);
            }

        }
    }
}
