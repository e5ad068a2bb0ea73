/*
 * Declares a reflected property item. It reads and writes values either on a raw object or through
 * an owning IItemObject. It exposes the property type, converter, editor, custom attributes and
 * display settings such as visibility, order and read-only state. Callers can attach value-changed
 * handlers per owner.
 */
using System;
using System.ComponentModel;

using Prisarix.Studio.Tree;

namespace Prisarix.Reflection
{
    public interface IItemProperty : IItem,INotifyPropertyChanged, ICategoryProvider
    {
        object CreateInstance();

        object Editor { get; }

        Type GetPropertyType();

        /// <summary>
        /// Works on a raw object, whereas GetValue below takes the IItemObject wrapper instead.
        /// </summary>
        object GetPropertyValue(object obj);

        object GetValue(IItemObject owner);

        void SetValue(IItemObject owner, object value);

        Type PropertyType { get; }
        /// <summary>
        /// The raw-object setter, paired with GetPropertyValue, while SetValue above goes through
        /// the IItemObject owner.
        /// </summary>
        void SetPropertyValue(object obj, object value);

        TypeConverter TypeConverter { get; set; }

        T[] GetCustomAttributes<T>(bool inherit) where T : Attribute;

        object[] GetCustomAttributes(bool inherit);

        T GetCustomAttribute<T>(bool inherit) where T : Attribute;

        bool IsReadOnly { get; set; }

        bool Visible { get; set; }

        /// <summary>
        /// The dynamic category is driven by a flag plus a string setting, and the read-only pair
        /// below has the same shape.
        /// </summary>
        bool DynamicPropertyCategory { get; set; }
        string DynamicCategoryProp { get;set;}

        bool DynamicReadOnly { get; set;  }
        string DynamicReadOnlyProp { get; set; }

        bool IsEditableInGroup { get; set; }

        Type EditorType { get; set; }

        IPropertyImageProvider PropertyImageProvider { get; }

        string PropertyName { get; }

        bool HasResetMenuItem { get; set; }

        Type AdvancedMenuAttribute{ get; set; }

        IItemType ItemType { get; }

        int PropertyOrder { get; set; }

        bool ExportToExcel { get; }

        /// <summary>
        /// Takes the owner along with the handler, so each handler is tied to a specific owner
        /// object; removal takes the same pair.
        /// </summary>
        void AddValueChangedHandler(object owner, EventHandler eventHandler);

        void RemoveValueChangedHandler(object owner, EventHandler eventHandler);
    }
}
