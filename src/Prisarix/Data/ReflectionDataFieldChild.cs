using System;
using System.Reflection;
using System.ComponentModel;
using Prisarix.Studio.Tree;
using System.Linq;
using Prisarix.Reflection;

namespace Prisarix.Data
{
    /// <summary>
    /// Дочернее DataField потомок.
    /// </summary>
    internal class ReflectionDataFieldChild : DataFieldChild, IObjectProvider<PropertyInfo>
    {
        /// <summary>
        /// Кешированные атрибуты.
        /// </summary>
        private object[] _customAttributes;

        /// <summary>
        /// Объект.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public PropertyInfo Object { get; set; }

        /// <summary>
        /// Динамический тип для полей типа ДочерниеПоля.
        /// </summary>
        public Type FieldType { get; set; }

        /// <summary>
        /// Имя свойства.
        /// </summary>
        public override string PropertyName
        {
            get
            {
                // Throws for a virtual child field created without a PropertyInfo.
                return Object.Name;
            }
        }

        /// <summary>
        /// Читает значение моего члена в параметр данных object.
        /// </summary>
        /// <param name="obj">Предмет.</param>
        /// <returns>Возвращает значение моего члена.</returns>
        public override object GetPropertyValue(object obj)
        {
            return Object?.GetValue(obj, null);
        }

        /// <summary>
        /// Устанавливает значение.
        /// </summary>
        /// <param name="owner">Владелец.</param>
        /// <param name="value">Значение.</param>
        public override void SetValue(IItemObject owner, object value)
        {
            base.SetValue(owner, value);
            OnValueChanged(owner);

            // Non-list values only update the base value and raise the change.
            if (!(value is System.Collections.IList))
            {
                return;
            }

            System.Collections.IList root = (System.Collections.IList)value;

            if (!IsVirtualChildren)
            {
                // Builds a fresh collection of the property's type holding the wrapped objects,
                // skipping items that are not DataObject.
                System.Collections.IList dataObjects = CreateInstance() as System.Collections.IList;

                foreach (object objItem in root)
                {
                    DataObject dObj = objItem as DataObject;
                    if (dObj != null)
                    {
                        dataObjects.Add(dObj.Object);
                    }
                }

                // The real object is written only once it is loaded, so setting children on an
                // unloaded object leaves the property as is.
                if (owner is ReflectionDataObject obj && obj.IsObjectLoaded)
                {
                    SetPropertyValue(owner.Object, dataObjects);
                }
            }
        }

        /// <summary>
        /// Задет свойство у объекта.
        /// </summary>
        /// <param name="obj">Объект.</param>
        /// <param name="value">Значение.</param>
        public override void SetPropertyValue(object obj, object value)
        {
            if (Object == null)
            {
                return;
            }

            if (!Object.CanWrite)
            {
                return;
            }

            if (!IsVirtualChildren)
            {
                Object.SetValue(obj, value, null);
                OnValueChanged(obj);
            }
        }

        /// <summary>
        /// Возвращает тип свойства.
        /// </summary>
        /// <returns>Тип свойства.</returns>
        public override Type GetPropertyType()
        {
            // Virtual children have no backing property and report a null type.
            return IsVirtualChildren ? null : Object.PropertyType;
        }

        /// <summary>
        /// Создает экземпляр.
        /// </summary>
        /// <returns>Созданный экземпляр.</returns>
        public override object CreateInstance()
        {
            // Requires Object and a parameterless constructor of the property type; throws for
            // virtual fields.
            return Activator.CreateInstance(Object.PropertyType);
        }

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        /// <value>The type of the property.</value>
        public override Type PropertyType
        {
            get
            {
                return GetPropertyType();
            }
        }

        /// <summary>
        /// Gets or sets the type converter.
        /// </summary>
        /// <value>The type converter.</value>
        public override TypeConverter TypeConverter
        {
            get
            {
                // The setter stores a value, but the getter always returns a new expandable
                // converter.
                return new ExpandableObjectConverter();
            }

            set
            {
                base.TypeConverter = value;
            }
        }

        /// <summary>
        /// Получить массив атрибутов.
        /// </summary>
        /// <param name="inherit">Наследовать.</param>
        /// <returns>Массив атрибутов.</returns>
        public override object[] GetCustomAttributes(bool inherit)
        {
            // Attributes are cached from the first call, so a later call with a different inherit
            // flag gets the first result.
            if (_customAttributes == null)
            {
                // Throws when Object is null, unlike the generic overloads below.
                _customAttributes = Object.GetCustomAttributes(inherit);
            }
            return _customAttributes;
        }

        public override TAttr[] GetCustomAttributes<TAttr>(bool inherit)
        {
            if (Object == null || IsVirtualChildren)
            {
                return Array.Empty<TAttr>();
            }
            return Object.GetCustomAttributes<TAttr>(inherit).ToArray();
        }

        public override T GetCustomAttribute<T>(bool inherit)
        {
            if (Object == null || IsVirtualChildren)
            {
                return default;
            }
            return Object.GetCustomAttribute<T>(inherit);
        }

        /// <summary>
        /// Создает элементы.
        /// </summary>
        /// <returns>Созданный элемент.</returns>
        protected override IItem CreateItem()
        {
            return new ReflectionDataFieldChild();
        }

        /// <summary>
        /// Возвращает копию.
        /// </summary>
        /// <returns>Объект копия.</returns>
        public override IItem Copy()
        {
            ReflectionDataFieldChild dataField = base.Copy() as ReflectionDataFieldChild;
            // The PropertyInfo is shared by reference between original and copy.
            dataField.Object = this.Object;
            dataField.FieldType = this.FieldType;
            return dataField;
        }
    }
}
