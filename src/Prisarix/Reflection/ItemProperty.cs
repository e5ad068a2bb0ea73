using System;
using Prisarix.Studio.Tree;
using System.ComponentModel;
using System.Windows;
using Prisarix.Kit.Reflection;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Реализует базовый класс (элемент) для расчета свойства.
    /// </summary>
    public abstract class ItemProperty : ItemComposite, IItemProperty
    {

        private readonly EventSet _eventSet = new EventSet();
        private TypeConverter _typeConverter;

        /// <summary>
        /// Получает значения свойства в заданном объекте.
        /// </summary>
        public abstract object GetValue(IItemObject owner);

        /// <summary>
        /// Устанавливает значения свойства в заданном объекте.
        /// </summary>
        public abstract void SetValue(IItemObject owner, object value);

        /// <summary>
        /// Получает значения свойства в заданном объекте.
        /// </summary>
        public virtual object GetPropertyValue(object obj)
        {
            return null;
        }

        /// <summary>
        /// Устанавливает значения свойства в заданном объекте.
        /// </summary>
        public virtual void SetPropertyValue(object obj, object value)
        {
        }

        /// <summary>
        /// Возвращает тип свойства.
        /// </summary>
        public virtual Type GetPropertyType()
        {
            return null;
        }

        /// <summary>
        /// Создает экземпляр свойства.
        /// </summary>
        public virtual object CreateInstance()
        {
            return null;
        }

        /// <summary>
        /// Возвращает объект-редактор свойства.
        /// </summary>
        public virtual object Editor
        {
            get
            {
                if (EditorType != null)
                {
                    // EditorType takes priority and needs a parameterless constructor. A new
                    // editor instance is created on every read.
                    return Activator.CreateInstance(EditorType);
                }
                else
                {
                    return TypeDescriptor.GetEditor(PropertyType, Kit.Editors.DefaultEditor.DefaultEditorBaseType);
                }
            }
        }

        /// <summary>
        /// Возвращает или задает объект-конвертор свойства.
        /// </summary>
        public virtual TypeConverter TypeConverter
        {
            get
            {
                if (_typeConverter != null)
                {
                    return _typeConverter;
                }
                // An explicitly assigned converter overrides the one resolved from the property
                // type.
                return ReflectionUtils.GetConvertor(PropertyType);
            }
            set
            {
                _typeConverter = value;
            }
        }

        /// <summary>
        /// Возвращает тип свойства.
        /// </summary>
        public virtual Type PropertyType
        {
            get { return null; }
        }

        public virtual T[] GetCustomAttributes<T>(bool inherit) where T : Attribute
        {
            return Array.Empty<T>();
        }

        public virtual object[] GetCustomAttributes(bool inherit)
        {
            return new object[] { };
        }

        public virtual T GetCustomAttribute<T>(bool inherit) where T : Attribute
        {
            return null;
        }

        /// <summary>
        /// Возвращает или задает признак необходимости добавления в <see cref="System.ComponentModel.AttributeCollection"/> стандартный атрибут <see cref="ResetValueMenuItemAttribute"/>
        /// </summary>
        public bool HasResetMenuItem { get; set; }

        /// <summary>
        /// Возвращает или задает тип атрибута, добавляемого в <see cref="System.ComponentModel.AttributeCollection"/>, если на свойстве стоит этот атрибут.
        /// </summary>
        public Type AdvancedMenuAttribute { get; set; }

        /// <summary>
        /// Возвращает родительский тип.
        /// </summary>
        public IItemType ItemType
        {
            get
            {
                return Parent as IItemType;
            }
        }

        /// <summary>
        /// Возвращает или задает положение, согласно которому расчитывается отображения данного свойства в браузере свойств.
        /// Чем выше значение, тем выше расположено данное свойство в браузере.
        /// </summary>
        public int PropertyOrder { get; set; }

        /// <summary>
        /// Возвращает или задает признак доступности свойства только для чтения.
        /// </summary>
        public virtual bool IsReadOnly { get; set; }

        /// <summary>
        /// Возвращает признак экспорта свойства в Excel.
        /// </summary>
        public bool ExportToExcel
        {
            get
            {
                // Read-only properties are never exported, whatever their visibility.
                if (IsReadOnly)
                {
                    return false;
                }
                return Visible;
            }
        }

        /// <summary>
        /// Регистрирует обработчик изменения значения свойства.
        /// </summary>
        public void AddValueChangedHandler(object owner, EventHandler eventHandler)
        {
            _eventSet.RegisterEventHandler(owner, eventHandler);
        }

        /// <summary>
        /// Удаляет обработчик изменения значения свойства.
        /// </summary>
        public void RemoveValueChangedHandler(object owner, EventHandler eventHandler)
        {
            _eventSet.DeregisterEventHandler(owner, eventHandler);
        }

        /// <summary>
        /// Вызывает обработчики изменения значения свойства.
        /// </summary>
        protected void OnValueChanged(object owner)
        {
            _eventSet.RaiseEvent(owner, this, EventArgs.Empty);
        }

        /// <summary>
        /// Создает копию объекта свойства.
        /// </summary>
        public override Studio.Tree.IItem Copy()
        {
            ItemProperty res = base.Copy() as ItemProperty;

            res.EditorType = EditorType;
            // Reading TypeConverter here copies the resolved converter, so the copy holds an
            // explicit converter even when the source only had a type-based one.
            res.TypeConverter = TypeConverter;
            res.IsReadOnly = IsReadOnly;
            res.Visible = Visible;
            res.IsEditableInGroup = IsEditableInGroup;
            res.DynamicCategoryProp = DynamicCategoryProp;
            res.DynamicPropertyCategory = DynamicPropertyCategory;
            res.DynamicPropertyText = DynamicPropertyText;
            res.DynamicDescription = DynamicDescription;
            res.DynamicReadOnly = DynamicReadOnly;
            res.DynamicReadOnlyProp = DynamicReadOnlyProp;
            res.HasResetMenuItem = HasResetMenuItem;
            res.PropertyOrder = PropertyOrder;
            return res;
        }

        /// <summary>
        /// Возвращает или задает true в случае, если подпись свойства в браузере должна обновиться во время выполнения.
        /// </summary>
        public bool DynamicPropertyText { get; set; }

        /// <summary>
        /// Возвращает или задает true в случае, если подсказка свойства в браузере должна обновиться во время выполнения.
        /// </summary>
        public bool DynamicDescription { get; set; }

        /// <summary>
        /// Возвращает или задает true в случае, если категория свойства в браузере должна обновиться во время выполнения.
        /// </summary>
        public bool DynamicPropertyCategory { get; set; }

        /// <summary>
        /// Возвращает или задает имя соответствующего вторичного(динамического) свойства.
        /// </summary>
        public string DynamicCategoryProp { get; set; }

        /// <summary>
        /// Возвращает или задает true в случае, если свойство "Только для чтения" в браузере должна обновиться во время выполнения.
        /// </summary>
        public bool DynamicReadOnly { get; set; }

        /// <summary>
        /// Возвращает или задает имя соответствующего вторичного(динамического) свойства.
        /// </summary>
        public string DynamicReadOnlyProp { get; set; }

        /// <summary>
        /// Возвращает или задает режим видимости свойства.
        /// </summary>
        public virtual bool Visible { get; set; } = true;

        /// <summary>
        /// Возвращает или задает признак того, может ли свойство быть отредактировано в браузере свойств, если компонент является составным (объединительным).
        /// </summary>
        public bool IsEditableInGroup { get; set; }

        /// <summary>
        /// gets or sets editor type.
        /// </summary>
        public Type EditorType { get; set; }

        /// <summary>
        /// Полное имя свойства для формирования дескриптора.
        /// </summary>
        public virtual string PropertyName { get { return Name; } }

        /// <summary>
        /// Поставщик иконок свойства.
        /// </summary>
        public virtual IPropertyImageProvider PropertyImageProvider { get; set; }
    }
}
