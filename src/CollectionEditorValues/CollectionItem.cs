using System.ComponentModel;
using System.Drawing.Design;
using CalraZo.Editor.ExtendCollectionEditors;

namespace CollectionEditorValues
{
    /// <summary>
    /// 集合编辑时的一个元素，保存所属的编辑器和元素的值
    /// </summary>
    internal class CollectionItem
    {
        // 所属的集合编辑器
        private object editor;

        // 元素的实际内容
        private object value;

        // 类型编辑器，主要用于处理集合对象的各种操控
        public UITypeEditor Editor
        {
            // The editor is stored as object. This returns null when it is not a UITypeEditor.
            get { return this.editor as UITypeEditor; }
        }

        // 元素的值
        public object Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        public CollectionItem(ExtendCollectionEditor editor, object value)
        {
            this.editor = editor;
            this.value = value;
        }

        /// <summary>
        /// 返回一个对象的字符串表示形式
        /// </summary>
        /// <returns>字符串</returns>
        public override string ToString()
        {
            // A null value shows as an empty string in the list.
            return this.value?.ToString() ?? string.Empty;
        }
    }
}
