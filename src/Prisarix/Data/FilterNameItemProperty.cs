/*
 * Provides the editable Name row of a filter's property list. It is a string-typed item property
 * that keeps one value of its own, ignores the owner passed to its getters, and raises its
 * value-changed event through an EventSet after each set. Most descriptive members return fixed
 * answers: not read-only, visible, no attributes and a string converter. Their setters discard
 * input.
 */
using System;
using System.ComponentModel;
using Prisarix.Data.Localization;
using Prisarix.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Data
{
    internal class FilterNameItemProperty : Item, IItemProperty
    {
        /// <summary>
        /// One stored value, returned whatever owner is passed. DataTypeFilter creates a new
        /// instance each time it rebuilds its item type.
        /// </summary>
        private string _value;

        #region Implementation of IItemProperty

        public bool HasResetMenuItem { get; set; }

        public Type AdvancedMenuAttribute { get; set; }

        public IItemType ItemType
        {
            // Null unless the parent item is an IItemType.
            get { return Parent as IItemType; }
        }

        public int PropertyOrder { get; set; }

        public string PropertyName
        {
            get
            {
                return Name;
            }
        }

        public override string Name
        {
            // The name is fixed and the setter ignores input, so PropertyName is always "Name".
            get { return "Name"; }
            set { }
        }

        public override string Text
        {
            get { return LocalizationManager.Localize(PlatformLocalizationDictionary.Name); }
            set { }
        }

        public bool ExportToExcel
        {
            get
            {
                // IsReadOnly is always false and Visible always true, so this always yields true.
                if (IsReadOnly)
                {
                    return false;
                }
                return Visible;
            }
        }

        public object CreateInstance()
        {
            return null;
        }

        public object Editor
        {
            get { return null; }
        }

        public Type EditorType { get; set; }

        public Type GetPropertyType()
        {
            return typeof (string);
        }

        public object GetPropertyValue(object obj)
        {
            return _value;
        }

        public object GetValue(IItemObject owner)
        {
            return _value;
        }

        public void SetValue(IItemObject owner, object value)
        {
            // The value must not be null, since ToString is called on it. Handlers are raised only
            // after the new value is stored.
            _value = value.ToString();
            OnValueChanged(owner);
        }

        public Type PropertyType
        {
            get { return typeof (string); }
        }

        public void SetPropertyValue(object obj, object value)
        {
            _value = value.ToString();
            OnValueChanged(obj);
        }

        private readonly EventSet _eventSet = new EventSet();

        public void AddValueChangedHandler(object owner, EventHandler eventHandler)
        {
            // Handlers are registered per owner. OnValueChanged passes the owner given to the
            // setter, and this property as sender, to RaiseEvent.
            _eventSet.RegisterEventHandler(owner, eventHandler);
        }

        public void RemoveValueChangedHandler(object owner, EventHandler eventHandler)
        {
            _eventSet.DeregisterEventHandler(owner, eventHandler);
        }

        private void OnValueChanged(object owner)
        {
            _eventSet.RaiseEvent(owner, this, EventArgs.Empty);
        }

        public IPropertyImageProvider PropertyImageProvider
        {
            get { return null; }
        }

        public TypeConverter TypeConverter
        {
            // A new StringConverter is returned on each read, and any assigned converter is
            // discarded.
            get { return new StringConverter(); }
            set { }
        }

        public TAttr[] GetCustomAttributes<TAttr>(bool inherit) where TAttr : Attribute
        {
            return new TAttr[0];
        }

        public object[] GetCustomAttributes(bool inherit)
        {
            return new object[0];
        }

        public T GetCustomAttribute<T>(bool inherit) where T : Attribute
        {
            return null;
        }

        public bool IsReadOnly
        {
            get { return false; }
            set { }
        }

        public bool Visible
        {
            get { return true; }
            set { }
        }

        public bool DynamicPropertyText
        {
            get { return false; }
            set { }
        }

        public bool DynamicDescription
        {
            get { return false; }
            set { }
        }

        public bool DynamicPropertyCategory
        {
            get { return false; }
            set { }
        }

        public string DynamicCategoryProp
        {
            get { return string.Empty; }
            set { }
        }

        public bool DynamicReadOnly { get; set; }

        public string DynamicReadOnlyProp { get; set; }

        public bool IsEditableInGroup
        {
            get { return true; }
            set { }
        }

        #endregion


        public override string Category
        {
            // Localized on each read from the database dictionary, while Text uses the platform
            // dictionary.
            get { return DataBaseLocalizationDictionary.ИмяФильтра.GetLocalizedString(); }
            set { }
        }
    }
}
