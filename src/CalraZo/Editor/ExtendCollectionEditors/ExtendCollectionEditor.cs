/*
 * Extends the standard collection editor so a derived editor can set the dialog's size and
 * caption, show new-item types by their display names, and find creatable types for its item list.
 * CreateCollectionForm builds the base form, applies FormSize and FormCaption only when they are
 * set, and then walks every nested control to hook the type combo boxes. ConcreteTypesOf scans
 * this assembly for non-abstract types that are not generic definitions, have a public
 * parameterless constructor and derive from a given base. The Ext members expose protected
 * CollectionEditor members publicly, mostly by direct delegation.
 */
#pragma warning disable CS0104

using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

namespace CalraZo.Editor.ExtendCollectionEditors
{
    public partial class ExtendCollectionEditor : CollectionEditor
    {
        /// <summary>
        /// The type passed in is the collection type being edited; the base editor derives the item
        /// type from it.
        /// </summary>
        public ExtendCollectionEditor(Type type) : base(type)
        {
        }

        /// <summary>
        /// The item type in the collection.
        /// </summary>
        public Type ExtCollectionItemType => base.CollectionItemType;
        /// <summary>
        /// The type of the collection.
        /// </summary>
        public Type ExtCollectionType => base.CollectionType;
        /// <summary>
        /// Types of newly added types.
        /// </summary>
        public Type[] ExtNewItemTypes => base.NewItemTypes;
        public ITypeDescriptorContext ExtContext => base.Context;

        /// <summary>
        /// Accepts any array, so CanExtRemoveInstance always reports true.
        /// </summary>
        internal bool ValidateItems(object[] o)
        {
            return true;
        }
        /// <summary>
        /// Backing field for FormCaption; null means the base form keeps its own caption.
        /// </summary>
        private string formCaption;
        protected virtual string FormCaption
        {
            get => this.formCaption;
            private set => this.formCaption = value;
        }
        /// <summary>
        /// The default Size is empty, which CreateCollectionForm treats as not set.
        /// </summary>
        protected virtual Size FormSize { get ; set; }

        /// <summary>
        /// Lets the base dialog allow selecting several items at once.
        /// </summary>
        protected override bool CanSelectMultipleInstances() => true;

        /// <summary>
        /// 编辑窗体以子类的大小与标题打开（未设置时保持默认）。
        /// </summary>
        protected override CollectionForm CreateCollectionForm()
        {
            var form = base.CreateCollectionForm();
            // An empty size such as 0 by 0 leaves the base form's size in place; a size such as
            // 600 by 400 replaces it.
            if (!FormSize.IsEmpty) form.Size = FormSize;
            if (FormCaption != null) form.Text = FormCaption;
            ShowTypeDisplayNames(form.Controls);
            return form;
        }

        /// <summary>
        /// 新建类型的下拉框以类型的显示名称（DisplayName）列出。
        /// </summary>
        private void ShowTypeDisplayNames(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                if (control is ComboBox combo)
                {
                    combo.FormattingEnabled = true;
                    // Format runs each time the combo box needs an item's text, so the display
                    // name is computed per item while the list's contents stay unchanged.
                    combo.Format += (_, e) =>
                    {
                        // The list item may be a Type or a type name string. A string is matched
                        // against NewItemTypes by simple Name, so when two types share a name the
                        // first one wins.
                        var type = e.ListItem as Type ?? NewItemTypes.FirstOrDefault(t => t.Name == e.ListItem as string);
                        // Uses the DisplayNameAttribute text when present and falls back to the
                        // type's Name. When no type is found, e.Value keeps its default text.
                        if (type != null) e.Value = TypeDescriptor.GetAttributes(type).OfType<DisplayNameAttribute>().FirstOrDefault()?.DisplayName ?? type.Name;
                    };
                }
                // Recurses into every child, since a combo box can sit inside panels or layout
                // tables rather than directly on the form.
                ShowTypeDisplayNames(control.Controls);
            }
        }

        /// <summary>
        /// 程序中派生自 baseType（可为泛型定义，如 SimpleReplaceRule&lt;&gt;）、可新建（非抽象、有无参构造函数）的类型。
        /// </summary>
        protected static Type[] ConcreteTypesOf(Type baseType)
        {
            // Walks the base type chain. For example, with baseType SimpleReplaceRule<>, a class
            // Foo deriving from SimpleReplaceRule<string> matches at its first base, because that
            // type's generic definition equals baseType; baseType itself also matches.
            bool Derives(Type type)
            {
                for (var t = type; t != null; t = t.BaseType)
                {
                    if (t == baseType || t.IsGenericType && t.GetGenericTypeDefinition() == baseType) return true;
                }
                return false;
            }
            // Only the assembly containing ExtendCollectionEditor is searched. Results are sorted
            // by Name, so the list order does not depend on reflection order.
            return typeof(ExtendCollectionEditor).Assembly.GetTypes()
                .Where(t => !t.IsAbstract && !t.IsGenericTypeDefinition && t.GetConstructor(Type.EmptyTypes) != null && Derives(t))
                .OrderBy(t => t.Name).ToArray();
        }

        public virtual object[] GetExtItems(object o) => base.GetItems(o);
        public virtual object SetExtItems(object o, object[] t) => base.SetItems(o, t);
        /// <summary>
        /// Wraps the instance in a one-item array for ValidateItems, which returns true.
        /// </summary>
        public virtual bool CanExtRemoveInstance(object o) => ValidateItems(new object[] { o });
        public virtual string GetExtDisplayText(object o) => GetDisplayText(o); 
        public virtual void CancelExtChanges() => CancelChanges();
        public virtual IList GetExtObjectsFromInstance(object o) => GetObjectsFromInstance(o);
        /// <summary>
        /// Goes through OnInstanceChanged, which ignores its argument and shows the base editor's
        /// help.
        /// </summary>
        public virtual void ShowExtHelp() => this.OnInstanceChanged(null);
        internal virtual void OnInstanceChanged(object o) => ShowHelp();
        public virtual object CreateExtInstance(Type o) => (base.CreateInstance(o));
        public virtual void DestroyExtInstance(object o) => base.DestroyInstance(o);
        public object GetExtService(Type o) => base.GetService(o);
    }
}
