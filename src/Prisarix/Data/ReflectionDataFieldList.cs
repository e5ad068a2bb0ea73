using System;
using System.ComponentModel;
using System.Reflection;
using Prisarix.Studio.Tree;
using System.Linq;
using Prisarix.Reflection;
using System.Collections;

namespace Prisarix.Data
{
    /// <summary>
    /// Список полей потомок ДатаФилда.
    /// </summary>
    internal class ReflectionDataFieldList : DataFieldList, IObjectProvider<PropertyInfo>
    {
        /// <summary>
        /// Кэшированные атрибуты.
        /// </summary>
        private object[] _customAttributes;

        /// <summary>
        /// Объект.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public PropertyInfo Object { get; set; }

        /// <summary>
        /// Динамический тип для полей типа СписокПолей.
        /// </summary>
        public Type FieldType { get; set; }
        
        /// <summary>
        /// Имя свойства.
        /// </summary>
        public override string PropertyName
        {
            get
            {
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

            // Virtual lists are never written to the object; only real properties are set.
            if (!IsVirtualList)
            {
                Object.SetValue(obj, value, null);
                OnValueChanged(obj);
            }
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

            if (!(value is IList))
            {
                return;
            }

            IList root = (IList)value;

            if (IsVirtualList)
            {
                return;
            }

            // Builds a new list of the property's type holding only the wrapped objects of
            // DataObject items.
            IList dataObjects = CreateInstance() as IList;

            foreach (object objItem in root)
            {
                if (objItem is DataObject dObj)
                {
                    dataObjects.Add(dObj.Object);
                }
            }

            // The property is written only when the owner's object is already loaded.
            if (owner is ReflectionDataObject obj && obj.IsObjectLoaded)
            {
                SetPropertyValue(owner.Object, dataObjects);
            }
        }

        /// <summary>
        /// Возвращает тип свойства.
        /// </summary>
        /// <returns>Тип свопйства.</returns>
        public override Type GetPropertyType()
        {
            if (IsVirtualList)
            {
                return null;
            }
            return Object.PropertyType;
        }

        /// <summary>
        /// Создает экземпляр.
        /// </summary>
        /// <returns>Созданный экземпляр.</returns>
        public override object CreateInstance()
        {
            // Throws for a virtual list, which has no PropertyInfo.
            return Activator.CreateInstance(Object.PropertyType);
        }

        /// <summary>
        /// Gets the editor.
        /// </summary>
        /// <value>The editor.</value>
        public override object Editor
        {
            get
            {
                return new DataCollectionEditor();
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
                // Falls back to an expandable converter only when none was assigned.
                return base.TypeConverter ?? new ExpandableObjectConverter();
            }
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
        /// Получить массив атрибутов.
        /// </summary>
        /// <param name="inherit">Наследовать.</param>
        /// <returns>Массив атрибутов.</returns>
        public override object[] GetCustomAttributes(bool inherit)
        {
            // Virtual lists are checked before the cache so they never touch the null
            // PropertyInfo.
            if (IsVirtualList)
            {
                return new object[0];
            }

            if (_customAttributes == null)
            {
                // Cached on the first call; later calls ignore a different inherit flag.
                _customAttributes = Object.GetCustomAttributes(inherit);
            }
            return _customAttributes;
        }

        public override TAttr[] GetCustomAttributes<TAttr>(bool inherit)
        {
            if (Object == null)
            {
                return Array.Empty<TAttr>();
            }
            return Object.GetCustomAttributes<TAttr>(inherit).ToArray();
        }

        public override T GetCustomAttribute<T>(bool inherit)
        {
            var prop = Object;
            if (prop == null)
            {
                return default;
            }
            return prop.GetCustomAttribute<T>(inherit);
        }

        /// <summary>
        /// Создает объект.
        /// </summary>
        /// <returns>Созданный объект.</returns>
        protected override IItem CreateItem()
        {
            return new ReflectionDataFieldList();
        }

        /// <summary>
        /// Возвращает копию.
        /// </summary>
        /// <returns>Объект копия.</returns>
        public override IItem Copy()
        {
            ReflectionDataFieldList dataField = base.Copy() as ReflectionDataFieldList;
            // The copy shares the same PropertyInfo and FieldType as the original.
            dataField.Object = this.Object;
            dataField.FieldType = this.FieldType;
            return dataField;
        }
    }
}
