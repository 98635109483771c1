/*
 * Implements a property descriptor that describes no real property: it belongs to no component
 * type, is read-only and typed as string, reads as null, and ignores reset and set calls. It also
 * implements ICustomTypeDescriptor explicitly and answers every member with null, so code that
 * asks it for metadata through that interface gets nothing back.
 */
using System;

namespace PropertyDescriptors
{
    internal class EmptyPropertyDescriptor : System.ComponentModel.PropertyDescriptor, System.ComponentModel.ICustomTypeDescriptor
    {
        /// <summary>
        /// The name is the only state kept; the attribute array passed to the base is null.
        /// </summary>
        public EmptyPropertyDescriptor(string name) : base(name, null)
        {
        }

        #region Symbol 'ComponentType'

        public override System.Type ComponentType
        {
            // A null component type ties the descriptor to no particular class.
            get { return null; }
        }

        #endregion

        #region Symbol 'IsReadOnly'

        public override bool IsReadOnly
        {
            // Read-only, so a property grid shows the entry but does not allow editing it.
            get { return true; }
        }

        #endregion

        #region Symbol 'PropertyType'

        public override System.Type PropertyType
        {
            get { return typeof(string); }
        }

        #endregion

        #region Symbol 'CanResetValue'

        public override bool CanResetValue(object obj)
        {
            // Reports that a reset is possible, although ResetValue does nothing and the value
            // stays null afterwards.
            return true;
        }

        #endregion

        #region Symbol 'GetValue'

        public override object GetValue(object obj)
        {
            // Every component reads as null, whatever object is passed, including null.
            return null;
        }

        #endregion

        #region Symbol 'ResetValue'

        public override void ResetValue(object obj)
        {
            return;
        }

        #endregion

        #region Symbol 'SetValue'

        public override void SetValue(object obj, object value)
        {
            // Assigned values are discarded, so a later GetValue still returns null.
            return;
        }

        #endregion

        #region Symbol 'ShouldSerializeValue'

        public override bool ShouldSerializeValue(object component)
        {
            // Returning true marks the value as worth serializing, even though it is always null.
            return true;
        }

        #endregion

        #region Symbol 'GetAttributes'

        System.ComponentModel.AttributeCollection System.ComponentModel.ICustomTypeDescriptor.GetAttributes()
        {
            // Returns null rather than an empty collection, so callers must check for null before
            // using the result.
            return null;
        }

        #endregion

        #region Symbol 'GetClassName'

        string System.ComponentModel.ICustomTypeDescriptor.GetClassName()
        {
            return null;
        }

        #endregion

        #region Symbol 'GetComponentName'

        string System.ComponentModel.ICustomTypeDescriptor.GetComponentName()
        {
            return null;
        }

        #endregion

        #region Symbol 'GetConverter'

        /// <summary>
        /// No converter is supplied, so a caller using this interface gets null rather than a
        /// default string converter.
        /// </summary>
        System.ComponentModel.TypeConverter System.ComponentModel.ICustomTypeDescriptor.GetConverter()
        {
            return null;
        }

        #endregion

        #region Symbol 'GetDefaultEvent'

        System.ComponentModel.EventDescriptor System.ComponentModel.ICustomTypeDescriptor.GetDefaultEvent()
        {
            return null;
        }

        #endregion

        #region Symbol 'GetDefaultProperty'

        System.ComponentModel.PropertyDescriptor System.ComponentModel.ICustomTypeDescriptor.GetDefaultProperty()
        {
            return null;
        }

        #endregion

        #region Symbol 'GetEditor'

        object System.ComponentModel.ICustomTypeDescriptor.GetEditor(System.Type editorBaseType)
        {
            return null;
        }

        #endregion

        #region Symbol 'GetEvents'

        System.ComponentModel.EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents()
        {
            return null;
        }

        #endregion

        #region Symbol 'GetEvents(Attribute[])'

        System.ComponentModel.EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents(System.Attribute[] attributes)
        {
            return null;
        }

        #endregion

        #region Symbol 'GetProperties'

        /// <summary>
        /// Both GetProperties overloads return null, so this descriptor exposes no nested
        /// properties.
        /// </summary>
        System.ComponentModel.PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties()
        {
            return null;
        }

        #endregion

        #region Symbol 'GetProperties(Attribute[])'

        System.ComponentModel.PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties(System.Attribute[] attributes)
        {
            return null;
        }

        #endregion

        #region Symbol 'GetPropertyOwner'

        /// <summary>
        /// No owner object is reported for any descriptor passed in.
        /// </summary>
        object System.ComponentModel.ICustomTypeDescriptor.GetPropertyOwner(System.ComponentModel.PropertyDescriptor pd)
        {
            return null;
        }

        #endregion
    }
}
