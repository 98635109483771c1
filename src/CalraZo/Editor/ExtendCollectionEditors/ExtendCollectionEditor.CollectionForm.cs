/*
 * Defines the collection editor's dialog form as a nested class derived from the standard
 * CollectionEditor form, plus a private descriptor type for items. Most overrides pass straight
 * through to the base form, so message handling, font changes, dialog display and disposal keep
 * the base behavior. OnEditValueChanged is overridden with an empty body and does not call base,
 * so the base form's reaction to a new edit value does not run for this form. The nested
 * ItemPropertyDescriptor reports a read-only string property on CollectionItem that always reads
 * as null and ignores writes.
 */
using System;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CollectionEditorValues;

namespace CalraZo.Editor.ExtendCollectionEditors
{
    public partial class ExtendCollectionEditor
    {
        protected class ExtCollectionEditorCollectionForm : CollectionEditor.CollectionForm
        {
            /// <summary>
            /// Passes the owning editor to the base form, which uses it to reach the editor's items
            /// and new-item types; no extra setup happens here.
            /// </summary>
            public ExtCollectionEditorCollectionForm(CollectionEditor editor) : base(editor)
            {
            }

            /// <summary>
            /// Defaults to true; because it is virtual, a derived form can override it to report a
            /// different value.
            /// </summary>
            protected virtual bool CollectionEditable { get; set; } = true;

            /// <summary>
            /// Forwards every window message unchanged, so message handling is entirely the base
            /// form's.
            /// </summary>
            protected override void WndProc(ref Message o) => base.WndProc(ref o);

            /// <summary>
            /// Left empty without calling base, so whatever the base form does in response to a new
            /// edit value does not happen for this form.
            /// </summary>
            protected override void OnEditValueChanged()
            {
            }
            protected override void OnFontChanged(EventArgs o) => base.OnFontChanged(o);
            /// <summary>
            /// Delegates to the base, which shows the form through the editor service and returns
            /// the user's choice.
            /// </summary>
            protected override DialogResult ShowEditorDialog(IWindowsFormsEditorService o) => base.ShowEditorDialog(o);
            protected override void Dispose(bool o) => base.Dispose(o);

            /// <summary>
            /// Describes a property, named by the constructor argument, on CollectionItem; it is
            /// read-only, reads as null, and its reset and set calls do nothing.
            /// </summary>
            private class ItemPropertyDescriptor : System.ComponentModel.PropertyDescriptor, ICustomTypeDescriptor
            {
                public ItemPropertyDescriptor(string name) : base(name, null)
                {
                }

                public override Type ComponentType => typeof(CollectionItem);
                public override bool IsReadOnly => true;
                public override Type PropertyType => typeof(string);
                /// <summary>
                /// Returns true, yet ResetValue below does nothing, so a reset request leaves the
                /// value as null.
                /// </summary>
                public override bool CanResetValue(object o) => true;
                public override object GetValue(object o) => null;
                public override void ResetValue(object o)
                {
                }
                public override void SetValue(object o, object t)
                {
                }
                public override bool ShouldSerializeValue(object component) => true;
                /// <summary>
                /// Each ICustomTypeDescriptor member is implemented explicitly and returns null, so
                /// a caller going through the interface gets no attributes, names, converter,
                /// editor, events or properties.
                /// </summary>
                AttributeCollection ICustomTypeDescriptor.GetAttributes() => null;
                string ICustomTypeDescriptor.GetClassName() => null;
                string ICustomTypeDescriptor.GetComponentName() => null;
                [RequiresUnreferencedCode("Generic TypeConverters may require the generic types to be annotated. For example, NullableConverter requires the underlying type to be DynamicallyAccessedMembers All.")]
                TypeConverter ICustomTypeDescriptor.GetConverter() => null;
                EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() => null;
                PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() => null;

                [RequiresUnreferencedCode("Design-time attributes are not preserved when trimming. Types referenced by attributes like EditorAttribute and DesignerAttribute may not be available after trimming.")]
                object ICustomTypeDescriptor.GetEditor(Type o) => null;

                EventDescriptorCollection ICustomTypeDescriptor.GetEvents() => null;
                EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) => null;
                [RequiresUnreferencedCode("PropertyDescriptor's PropertyType cannot be statically discovered.")]
                PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() => null;
                [RequiresUnreferencedCode("PropertyDescriptor's PropertyType cannot be statically discovered. The public parameterless constructor or the 'Default' static field may be trimmed from the Attribute's Type.")]
                PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes) => null;
                object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) => null;

            }
        }
    }
}
