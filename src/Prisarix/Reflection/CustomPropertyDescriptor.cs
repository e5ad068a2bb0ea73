using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Kit.Reflection;

using Prisarix.Platform.Localization;

using TypeConverter=System.ComponentModel.TypeConverter;
using Attribute = System.Attribute;
using PropertyDescriptor=System.ComponentModel.PropertyDescriptor;
using Prisarix;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Реализует интерфейс <see cref="PropertyDescriptor"/> для свойств выбранного объекта.
    /// </summary>
    public class CustomPropertyDescriptor : PropertyDescriptor, IPropertyDescriptorImageProvider, IAllowedShowEmptyPropertyDescriptor
    {

        /// <summary>
        /// Конструктор <see cref="CustomPropertyDescriptor"/>
        /// </summary>
        /// <param name="itemProperty">Свойство, для которого создается дескриптор.</param>
        /// <param name="ownerProperty"></param>
        /// <param name="isReadOnly"></param>
        public CustomPropertyDescriptor(IItemProperty itemProperty, CustomPropertyDescriptor ownerProperty, bool isReadOnly)
            : base(itemProperty.Name, new Attribute[0])
        {
            // The descriptor is registered under the item property's name with an empty attribute
            // array; the real attributes come from CreateAttributeCollection.
            _itemProperty = itemProperty;
            _isReadOnly = isReadOnly;
            OwnerProperty = ownerProperty;

            // Only the attribute declared directly on the property is used (inherit false).
            // Without it no mask provider is created and GetValue returns raw values.
            PropertyMaskAttribute propertyMaskAttribute = _itemProperty.GetCustomAttribute<PropertyMaskAttribute>(false);
            if (propertyMaskAttribute != null)
            {
                _maskProvider = propertyMaskAttribute.GetMaskProvider();
            }
        }

        private readonly IPropertyMaskProvider _maskProvider;

        /// <summary>
        /// Взращает значение, указывающее, сбрасывать ли значение компонента. Если да, – то <see cref="ResetValue"/>.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            // Reset is never offered, so ResetValue is never expected to be called by the grid.
            return false;
        }

        /// <summary>
        /// Возвращает тип компонента. <br/>
        /// Всегда null.
        /// </summary>
        public override System.Type ComponentType
        {
            // A null component type means the descriptor is not bound to one CLR type; values are
            // read through IItemObject instead.
            get { return null; }
        }

        /// <summary>
        /// Реализует одноименное свойство <see cref="PropertyDescriptor"/>.
        /// </summary>
        public override string Description
        {
            get
            {
                if (Owner.ItemObject == null)
                {
                    return _itemProperty.Description;
                }
                // For a sub-property the owning inner instance is used, so dynamic attributes are
                // evaluated against the object that actually declares the property. The code falls
                // back to the top-level item when no owner is resolved.
                IItemObject instance = GetOwnerInstance(Owner.ItemObject) ?? Owner.ItemObject;
                if (instance.Object == null)
                {
                    return _itemProperty.Description;
                }

                // Only the first dynamic description attribute is used; any others are ignored.
                DynamicPropertyDescriptionAttribute[] attributes = _itemProperty.GetCustomAttributes<DynamicPropertyDescriptionAttribute>(false);

                if (attributes.Length == 0)
                {
                    return _itemProperty.Description;
                }
                return attributes[0].GetDescription(instance.Object);
            }
        }

        /// <summary>
        /// Реализует одноименное свойство <see cref="PropertyDescriptor"/>.
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                // A read-only flag passed to the constructor always wins. Otherwise the item
                // property's own flag is used.
                bool isReadOnly = _isReadOnly ? _isReadOnly : _itemProperty.IsReadOnly;

                if (Owner.ItemObject == null)
                {
                    return isReadOnly;
                }
                IItemObject instance = GetOwnerInstance(Owner.ItemObject) ?? Owner.ItemObject;
                if (instance.Object == null)
                {
                    return isReadOnly;
                }

                DynamicPropertyReadOnlyAttribute[] attributes =
                    _itemProperty.GetCustomAttributes<DynamicPropertyReadOnlyAttribute>(false);

                if (attributes.Length == 0)
                {
                    return isReadOnly;
                }
                // When a dynamic attribute exists it fully replaces the static flag. The result
                // can make a property editable even if it was constructed read-only.
                return attributes[0].GetReadOnly(instance.Object);
            }
        }

        /// <summary>
        /// Реализует одноименное свойство <see cref="MemberDescriptor"/>.
        /// </summary>
        public override string Name
        {
            get { return _itemProperty.Name; }
        }

        /// <summary>
        /// Реализует одноименное свойство <see cref="MemberDescriptor"/>.
        /// </summary>
        public override System.Type PropertyType
        {
            get { return _itemProperty.PropertyType; }
        }

        /// <summary>
        /// Возвращает объект-редактор.
        /// </summary>
        public override object GetEditor(System.Type editorBaseType)
        {
            // Read-only properties get no editor of any kind, including the type-level or
            // item-level fallbacks below.
            if (IsReadOnly)
            {
                return null;
            }

            //Поиск EditorAttribute среди атрибутов свойства
            object result = null;
            // Lookup order: an EditorAttribute on the property matching the requested base type,
            // then the first EditorAttribute on the property type, then the item property's own
            // editor.
            for (int i = 0; i < Attributes.Count; i++)
            {
                EditorAttribute ea = Attributes[i] as EditorAttribute;
                if (ea != null)
                {
                    System.Type systemType = GetTypeFromName(ea.EditorBaseTypeName);
                    if (editorBaseType == systemType)
                    {
                        System.Type t = GetTypeFromName(ea.EditorTypeName);
                        if (t != null)
                        {
                            result = CreateInstance(t);
                            break;
                        }
                    }
                }
            }

            if (result != null)
            {
                return result;
            }

            //Поллучить аттрибут у типа свойства
            EditorAttribute[] typeAttrs = (EditorAttribute[])(_itemProperty.PropertyType.GetCustomAttributes(typeof(EditorAttribute), true));
            if (typeAttrs.Length > 0)
            {
                // The type-level editor is taken without checking its base type against
                // editorBaseType.
                System.Type systemType = GetTypeFromName(typeAttrs[0].EditorTypeName);
                if (systemType != null)
                {
                    return CreateInstance(systemType);
                }
            }

            //вернуть разрешённый редактор из itemobject 
            return _itemProperty.Editor;
        }

        /// <summary>
        /// Реализует одноименное свойство <see cref="PropertyDescriptor"/>.
        /// </summary>
        public override TypeConverter Converter
        {
            get { return _itemProperty.TypeConverter; }
        }

        /// <summary>
        /// Сбрасывает значение компонента. Не выполняет действий.
        /// </summary>
        public override void ResetValue(object component)
        {
        }

        /// <summary>
        /// Взращает значение, указывающее, следует ли сериализовать «значение» параметра, если This Указывает <paramref name="component"/>.
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        /// <summary>
        /// Задает значение компонента, для которого свойства, являются.
        /// </summary>
        /// <param name="component">Компонент, который имеет свойства.</param>
        /// <param name="value">Свойства с помощью указанного компонента </param>
        public override void SetValue(object component, object value)
        {
            var item = component as IItemObject;
            if (item == null)
            {
                return;
            }
            try
            {
                // Updates are suspended so that setting the value and saving the object are not
                // interleaved with refreshes.
                item.StopUpdate();
                var objectTypeDescriptor = value as ObjectTypeDescriptor;

                // Nested objects shown in the grid are wrapped in ObjectTypeDescriptor, so the
                // wrapped item object is unwrapped before it is stored.
                _itemProperty.SetValue(item, objectTypeDescriptor != null ? objectTypeDescriptor.ItemObject : value);

                item.SaveObject(item.Object);
            }
            catch
            {
                item.BeginUpdate();
                throw;
            }
            // Updates resume and the change is announced once setting and saving succeed;
            // on an exception updates resume and the exception is passed on to the caller.
            item.BeginUpdate();
            OnValueChanged(component, System.EventArgs.Empty);
        }

        /// <summary>
        /// Реализует одноименное свойство <see cref="PropertyDescriptor"/>.
        /// </summary>
        public override object GetValue(object component)
        {
            object value = _itemProperty.GetValue(component as IItemObject);

            if (_maskProvider != null)
            {
                // The mask is applied to the displayed value only; SetValue receives user input
                // without reversing the mask.
                value = _maskProvider.Format(value);
            }

            // Item objects are returned as nested type descriptors so the grid can expand them.
            // They inherit this descriptor's read-only state.
            return (value is IItemObject) ? CreateCustomTypeDescriptor(value) : value;
        }

        /// <summary>
        /// Реализует одноименное свойство <see cref="MemberDescriptor"/>.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (Owner.ItemObject == null)
                {
                    return _itemProperty.Text;
                }
                IItemObject instance = GetOwnerInstance(Owner.ItemObject) ?? Owner.ItemObject;
                if (instance.Object == null)
                {
                    return _itemProperty.Text;
                }
                var attributes = _itemProperty.GetCustomAttributes<DynamicPropertyTextAttribute>(false);
                if (attributes.Length > 0)
                {
                    return attributes[0].GetText(instance.Object);
                }
                return _itemProperty.Text;
            }
        }

        /// <summary>
        /// Реализует одноименное свойство <see cref="MemberDescriptor"/>.
        /// </summary>
        public override string Category
        {
            get
            {
                string category = _itemProperty.Category;

                // A dynamic category is read from a string property on the instance. The property
                // is named by DynamicCategoryProp if that is set, otherwise by the property name
                // plus "Category", for example "Width" becomes "WidthCategory".
                if (_itemProperty.DynamicPropertyCategory && Owner.ItemObject != null)
                {
                    IItemObject instance = GetOwnerInstance(Owner.ItemObject) ?? Owner.ItemObject;
                    if (instance.Object != null)
                    {
                        var systemType = instance.Object.GetType();

                        //Разместить сначала свойство Prop + Category
                        string propName = _itemProperty.Name + "Category";
                        
                        //Если существует свойство DynamicCategoryProp, то его в первую очередь
                        if (!string.IsNullOrEmpty(_itemProperty.DynamicCategoryProp))
                        {
                            propName = _itemProperty.DynamicCategoryProp;
                        }

                        System.Reflection.PropertyInfo propertyInfo = systemType.GetProperty(propName);

                        if (propertyInfo != null)
                        {
                            // A non-string or null value from the category property becomes null,
                            // which leads to the localized fallback below.
                            category = (propertyInfo.GetValue(instance.Object, null)) as string;
                        }
                    }
                }

                // An empty or missing category falls into the localized "Miscellaneous" group, so
                // no property is left uncategorized.
                if (string.IsNullOrEmpty(category))
                {
                    return LocalizationManager.Localize(PlatformLocalizationDictionary.Miscellaneous);
                }

                return category;
            }
        }

        private CustomPropertyDescriptorWeakEventManager ValueChangedEventManager
        {
            get
            {
                // The weak event manager is created lazily on the first subscription.
                return valueChangedEventManager ?? (
                    valueChangedEventManager = new CustomPropertyDescriptorWeakEventManager());
            }
        }

        private CustomPropertyDescriptorWeakEventManager valueChangedEventManager;
        
        /// <summary>
        /// Регистрирует обработчик событий, который выполняется при каждом изменении базовых значений свойства.
        /// </summary>
        public override void AddValueChanged(object component, System.EventHandler handler)
        {
            if (_itemProperty == null || component == null) { return; }
            ValueChangedEventManager.AddListener(_itemProperty, component, handler);
        }

        /// <summary>
        /// Аннулирует существующий обработчик событий из списка обработчиков событий для свойства компонента.
        /// </summary>
        public override void RemoveValueChanged(object component, System.EventHandler handler)
        {
            if (component == null) { return; }
            ValueChangedEventManager.RemoveListener(component, handler);
        }

        /// <summary>
        /// Создать коллекции атрибутов
        /// </summary>
        protected override AttributeCollection CreateAttributeCollection()
        {
            var attrs = new System.Collections.Generic.List<Attribute>();
            foreach (Attribute a in base.CreateAttributeCollection())
            {
                attrs.Add(a);
            }
            object[] itemAttrs = _itemProperty.GetCustomAttributes(true);
            if (itemAttrs != null)
            {
                attrs.AddRange(itemAttrs.OfType<Attribute>());
            }

            // These attributes are built from the dynamic getters at the moment the collection is
            // created. They are added after the declared attributes.
            var categoryAttr = new CategoryAttribute(Category);
            attrs.Add(categoryAttr);

            var descriptionAttribute = new DescriptionAttribute(Description);
            attrs.Add(descriptionAttribute);
            var displayName = new DisplayNameAttribute(DisplayName);
            attrs.Add(displayName);

            if (_itemProperty.AdvancedMenuAttribute != null)
            {
                // The menu attribute type must have a parameterless constructor. A type that is
                // not an AdvancedMenuItemAttribute adds a null entry.
                attrs.Add(System.Activator.CreateInstance(_itemProperty.AdvancedMenuAttribute) as AdvancedMenuItemAttribute);
            }

            if (_itemProperty.HasResetMenuItem)
            {
                attrs.Add(new ResetValueMenuItemAttribute());
            }

            return new AttributeCollection(attrs.ToArray());
        }

        /// <summary>
        /// Создает свойство описатель для вложенного объекта (экземпляра).
        /// </summary>
        protected virtual ObjectTypeDescriptor CreateCustomTypeDescriptor(IItemObject obj)
        {
            return new ObjectTypeDescriptor(Owner, this, obj, IsReadOnly);
        }

        /// <summary>
        /// Создает свойство описатель для вложенного объекта.
        /// </summary>
        protected virtual ObjectTypeDescriptor CreateCustomTypeDescriptor(object obj)
        {
            return new ObjectTypeDescriptor(Owner, this, obj, IsReadOnly);
        }

        /// <summary>
        /// Возвращает свойство, для которого создан дескриптор.
        /// </summary>
        public IItemProperty ItemProperty
        {
            get { return _itemProperty; }
        }

        /// <summary>
        ///Владелец свойства
        /// </summary>
        public ObjectTypeDescriptor Owner { get; set; }

        /// <summary>
        /// Родительское свойство.
        /// </summary>
        private CustomPropertyDescriptor OwnerProperty { get; }

        /// <summary>
        ///Экземпляр-владелец свойства
        /// </summary>
        public object PropertyOwnerObject
        {
            get { return null; }
        }

        /// <summary>
        ///Возвращает признак возможности редактирования свойства в группе.
        /// </summary>
        public virtual bool IsEditableInGroup
        {
            get { return _itemProperty.IsEditableInGroup; }
        }

        /// <summary>
        /// Возвращает сроку представления объекта <see cref="CustomPropertyDescriptor"/>
        /// </summary>
        /// <returns>Текстовое представление объекта</returns>
        public override string ToString()
        {
            return _itemProperty.ToString();
        }

        /// <summary>
        /// Получить экземпляр объекта, для которого определено свойство.
        /// </summary>
        /// <param name="instance">Объект, являющийся собственником свойства <paramref name="instance.Object">Object</paramref>.</param>
        /// <returns>Объект, для которого определено свойство. Возможно определить экземпляры первого порядка или внутреннего порядка.</returns>
        public IItemObject GetOwnerInstance(IItemObject instance)
        {
            // Top-level properties return the given item unchanged. Only reflection properties
            // whose parent reference is flagged SubProperty resolve an inner owner.
            IItemObject work = instance;
            var itemReflectionProperty = _itemProperty as ReflectionItemProperty;
            if (itemReflectionProperty == null)
            {
                return work;
            }
            var propertyRef =
                itemReflectionProperty.ParentProperty as ReflectionItemPropertyReference;
            if (propertyRef == null || !propertyRef.SubProperty)
            {
                return work;
            }
            return propertyRef.GetPropertyOwner(work);
        }

        /// <summary>
        /// Свойство предоставляет менеджму определять равны ли между собой два свойства.
        /// Совпадение выполняется по значениям свойств <see cref="ItemProperty"/> и <see cref="OwnerProperty"/>
        /// </summary>
        /// <param name="obj">Свойство с которым необходимо сравнить текущее</param>
        public override bool Equals(object obj)
        {
            var other = obj as CustomPropertyDescriptor;
            if (other == null)
            {
                return false;
            }
            if (!other.ItemProperty.Equals(ItemProperty))
            {
                return false;
            }
            // Two descriptors are equal when their item properties match and their owner chains
            // match recursively; two roots with no owner are equal.
            if (OwnerProperty == null && other.OwnerProperty == null)
            {
                return true;
            }
            return OwnerProperty != null && OwnerProperty.Equals(other.OwnerProperty);
        }

        /// <summary>
        /// Определяет хеш-код объекта <see cref="CustomPropertyDescriptor"/>
        /// </summary>
        /// <returns>Хеш-код</returns>
        public override int GetHashCode()
        {
            // The hash uses only the item property. Descriptors with different owners can collide,
            // which stays consistent with Equals.
            return ItemProperty.GetHashCode();
        }

        public PropertyImageInfo Image
        {
            get
            {
                // No image is given without a provider, an owner item or a live instance.
                if (_itemProperty.PropertyImageProvider == null)
                {
                    return null;
                }
                if (Owner.ItemObject == null)
                {
                    return null;
                }
                IItemObject instance = GetOwnerInstance(Owner.ItemObject) ?? Owner.ItemObject;
                if (instance.Object == null)
                {
                    return null;
                }

                return _itemProperty.PropertyImageProvider.GetImage(instance.Object, _itemProperty.Name);
            }
        }

        /// <summary>
        /// Возвращает иконку свойства <paramref name="propertyImageProvider">Поставщик иконок свойства</paramref>
        /// </summary>
        public PropertyImageInfo GetImageForCustomImageProvider(IPropertyImageProvider propertyImageProvider)
        {
            if (propertyImageProvider == null)
            {
                return null;
            }

            if (Owner.ItemObject == null)
            {
                return null;
            }
            IItemObject instance = GetOwnerInstance(Owner.ItemObject) ?? Owner.ItemObject;
            if (instance.Object == null)
            {
                return null;
            }
            return propertyImageProvider.GetImage(instance.Object, _itemProperty.Name);
        }

        public bool ShowEmpty { get; set; }
        private readonly bool _isReadOnly;
        protected readonly IItemProperty _itemProperty;
    }
}
