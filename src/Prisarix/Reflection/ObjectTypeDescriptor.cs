/*
 * Adapts an arbitrary object to type-descriptor members such as GetProperties, GetConverter and
 * GetEditor so a property grid can show it. The public object-based constructors wrap the object
 * in an IItemObject, reusing it if it already is one and otherwise creating a
 * ReflectionItemObject, and listen to the wrapper's INotifyPropertyChanged so changes come back
 * out through this descriptor's PropertyChanged. GetProperties rebuilds the Properties list on
 * every call through FillProperties, which creates one descriptor per named item property and
 * drops those hidden by application visibility, the Visible flag or a
 * DynamicPropertyFilterAttribute. Owner and OwnerProperty link nested descriptors, and the static
 * helpers flatten the objects being edited, recursing into lists of descriptors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Studio.Forms;

// ReSharper disable once CheckNamespace
namespace Prisarix.Reflection
{
    #region ObjectTypeDescriptor

    public class ObjectTypeDescriptor : IObjectTypeDescriptor, ICwWeakEventListener
    {
        #region fields

        /// <summary>
        /// Passed to every property descriptor the factory methods create; it is fixed at
        /// construction.
        /// </summary>
        private readonly bool _isReadOnly;

        #endregion

        #region constructors

        public ObjectTypeDescriptor(object obj, bool isReadOnly) 
			: this(null, null, obj, isReadOnly)
        {
        }

        public ObjectTypeDescriptor(object obj) 
            : this(null, null, obj, false)
        {
            
        }

        /// <summary>
        /// Main constructor: only this overload and those chaining into it subscribe to property
        /// changes, through PropertyChangedWeakEventManager, which delivers them to
        /// ReceiveWeakEvent.
        /// </summary>
        public ObjectTypeDescriptor(ObjectTypeDescriptor owner, CustomPropertyDescriptor ownerProp, object obj, bool isReadOnly) : this()
        {
            Owner = owner;
            OwnerProperty = ownerProp;
            _isReadOnly = isReadOnly;
            // A null obj is still wrapped, giving a ReflectionItemObject with a null Object and no
            // item type, so FillProperties then yields an empty list.
            ItemObject = obj as IItemObject ?? new ReflectionItemObject(obj);
            var propertyChanged = ItemObject as INotifyPropertyChanged;

            if (propertyChanged != null)
            {
                PropertyChangedWeakEventManager.AddListener(propertyChanged, this);
            }
        }

        public ObjectTypeDescriptor(ObjectTypeDescriptor owner, CustomPropertyDescriptor ownerProp, object obj) 
			: this(owner, ownerProp, obj, false)
        {
        }

        public ObjectTypeDescriptor(IItemObject itemObject, bool isReadOnly)
            : this(null, itemObject, isReadOnly)
        {
        }

        /// <summary>
        /// Takes an existing IItemObject as is: it does not subscribe to its property changes and
        /// leaves OwnerProperty null, unlike the object-based constructor.
        /// </summary>
        private ObjectTypeDescriptor(ObjectTypeDescriptor owner, IItemObject itemObject, bool isReadOnly)
            : this()
        {
            Owner = owner;
            ItemObject = itemObject;
            _isReadOnly = isReadOnly;
        }

        /// <summary>
        /// Every constructor chains here, so Properties exists before any FillProperties call.
        /// </summary>
        private ObjectTypeDescriptor()
        {
            Properties = new List<PropertyDescriptor>();
        }

        public ObjectTypeDescriptor(ObjectTypeDescriptor owner, IItemObject itemObject)
            : this(owner, itemObject, false)
        {
        }

        ~ObjectTypeDescriptor()
        {
            Properties?.Clear();
        }

        #endregion

        #region public

        public IItemObject ItemObject { get; }

        /// <summary>
        /// Returns false for any other manager so the caller knows the event was not handled here;
        /// the cast assumes that manager always sends PropertyChangedEventArgs.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
	        if (managerType != typeof(PropertyChangedWeakEventManager))
	        {
		        return false;
	        }
	        NotifyPropertyOnPropertyChanged(sender, (PropertyChangedEventArgs)e);
	        return true;

        }

        /// <summary>
        /// Re-raises the change with this descriptor as sender, keeping only the property name.
        /// </summary>
        private void NotifyPropertyOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            OnPropertyChanged(propertyChangedEventArgs.PropertyName);
        }

        #endregion

        #region ICustomTypeDescriptor

        /// <summary>
        /// The item type's own converter wins; without one, ExpandableObjectConverter lets the
        /// object expand into its properties.
        /// </summary>
        public virtual TypeConverter GetConverter()
        {
            TypeConverter converter = null;
            if (ItemObject?.ItemType != null)
            {
                converter = ItemObject.ItemType.TypeConverter;
            }

            if (converter == null)
                converter = new ExpandableObjectConverter();

            return converter;
        }

        /// <summary>
        /// Events are never exposed: both overloads return an empty collection.
        /// </summary>
        public virtual EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return new EventDescriptorCollection(new EventDescriptor[] { });
        }

        public virtual EventDescriptorCollection GetEvents()
        {
            return new EventDescriptorCollection(new EventDescriptor[] { });
        }

        public virtual string GetComponentName()
        {
            // Passes the wrapper, not the raw object; the true argument tells TypeDescriptor not
            // to ask a custom type descriptor for the name.
            return TypeDescriptor.GetComponentName(ItemObject, true);
        }

        /// <summary>
        /// A null descriptor returns the wrapper itself, which GetEditedObjects and
        /// GetEditedItemObjects rely on; a CustomPropertyDescriptor may resolve a nested owner
        /// instead.
        /// </summary>
        public virtual object GetPropertyOwner(PropertyDescriptor pd)
        {
            if (pd == null)
                return ItemObject;
            if (pd is CustomPropertyDescriptor custPropDesc)
                return custPropDesc.GetOwnerInstance(ItemObject);

            return ItemObject;
        }

        public virtual AttributeCollection GetAttributes()
        {
            return new AttributeCollection();
        }

        /// <summary>
        /// The attributes filter is ignored; both overloads rebuild the list the same way.
        /// </summary>
        public virtual PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            FillProperties();
            // ToArray copies the list, so a later refill does not change a collection already
            // handed out.
            return new PropertyDescriptorCollection(Properties.ToArray());
        }

        public virtual PropertyDescriptorCollection GetProperties()
        {
            FillProperties();
            return new PropertyDescriptorCollection(Properties.ToArray());
        }
        #endregion

        /// <summary>
        /// Order of lookup: the item type's Editor, then TypeDescriptor by the item type's CLR
        /// type; null when there is no item type.
        /// </summary>
        public virtual object GetEditor(Type editorBaseType)
        {
            if (ItemObject?.ItemType == null)
            {
                return null;
            }

            var editor = ItemObject.ItemType.Editor;
            if (editor != null)
            {
                return editor;
            }

            return TypeDescriptor.GetEditor(ItemObject.ItemType.Type, editorBaseType);
        }

        public virtual PropertyDescriptor GetDefaultProperty()
        {
            return null;
        }

        public virtual EventDescriptor GetDefaultEvent()
        {
            return null;
        }

        /// <summary>
        /// Empty string when there is no item type to name.
        /// </summary>
        public virtual string GetClassName()
        {
            if (ItemObject?.ItemType == null)
            {
                return string.Empty;
            }

            return ItemObject.ItemType.Name;
        }

        #region object

        public override string ToString()
        {
            if (ItemObject != null)
            {
                return ItemObject.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Equality follows the wrapped item object, so two descriptors over equal item objects
        /// compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var td = obj as ObjectTypeDescriptor;
            if (ItemObject == null && td == null)
            {
                return true;
            }

            if (ItemObject == null || td == null)
            {
                return false;
            }
            return ItemObject.Equals(td.ItemObject);
        }

        /// <summary>
        /// Falls back to the reference hash only when there is no item object.
        /// </summary>
        public override int GetHashCode()
        {
            if (ItemObject != null)
            {
                return ItemObject.GetHashCode();
            }

            return base.GetHashCode();
        }

        #endregion

        #region private

        /// <summary>
        /// Descriptors that are not CustomPropertyDescriptor, or have no ItemProperty, always pass;
        /// otherwise IsApplicationVisible decides.
        /// </summary>
        private bool IsCorrectApplication(PropertyDescriptor propertyDescriptor)
        {
            var customPropertyDescriptor = propertyDescriptor as CustomPropertyDescriptor;
            var itemPropery = customPropertyDescriptor?.ItemProperty;
            return (itemPropery == null || itemPropery.IsApplicationVisible);
        }
        #endregion

        #region protected
        /// <summary>
        /// Two passes: first collect one descriptor per item property, then filter them into
        /// Properties.
        /// </summary>
        protected virtual void FillProperties()
        {
            // Cleared first so each call starts fresh; the early returns leave the list empty when
            // there is no item type or the object is not alive.
            Properties.Clear();
            if (ItemObject?.ItemType == null)
            {
                return;
            }
            
            if (!IsAlive)
            {
                return;
            }
            // Candidates are gathered here before any filtering, so the filters see the full set.
            var decriptorsAdd = new PropertyDescriptorCollection(Array.Empty<PropertyDescriptor>());
            foreach (var ip in ItemObject.ItemType.ItemPropertes)
            {
                PropertyDescriptor prop = null;
                foreach (var p in Properties)
                {
                    if (p is CustomPropertyDescriptor custPropDesc && ip == custPropDesc.ItemProperty)
                    {
                        prop = custPropDesc;
                    }
                }

                // Item properties with a null or empty name never get a descriptor.
                if (prop == null && !string.IsNullOrEmpty(ip.Name))
                {
                    prop = CreatePropertyDescriptor(ip);
                }

                if (prop != null)
                {
                    decriptorsAdd.Add(prop);
                }
            }

            foreach (PropertyDescriptor propertyDescriptor in decriptorsAdd)
            {
                if (!IsCorrectApplication(propertyDescriptor))
                {
                    continue;
                }

                var isVisible = true;
                var filters = false;
                // Attribute filters are checked only for descriptors that are not custom, or
                // custom ones whose item property is Visible.
                if (!(propertyDescriptor is CustomPropertyDescriptor custPropDesc) || custPropDesc.ItemProperty.Visible)
                {
	                foreach (Attribute attr in propertyDescriptor.Attributes)
	                {
		                if (!(attr is DynamicPropertyFilterAttribute dynSel))
		                {
			                continue;
		                }

		                // The owner is unwrapped from IItemObject so the filter judges the real
		                // instance rather than its wrapper.
		                var propertyOwner = GetPropertyOwner(propertyDescriptor);
		                if (propertyOwner is IItemObject objectInfo)
		                {
			                propertyOwner = objectInfo.Object;
		                }

		                // Each DynamicPropertyFilterAttribute overwrites isVisible, so with
		                // several filters only the last one decides; for example a first filter
		                // saying hidden and a second saying visible leaves the property shown. A
		                // null owner always hides it.
		                isVisible = propertyOwner != null && dynSel.IsVisible(propertyOwner);
		                filters = true;
	                }
                }

                // A property with no filter attribute is kept regardless of isVisible.
                if (filters && !isVisible)
                {
	                continue;
                }
                // Custom descriptors are checked against Visible again here, since that flag also
                // skipped the filter loop above.
                if (propertyDescriptor is CustomPropertyDescriptor custPropDescr)
                {
	                if (custPropDescr.ItemProperty.Visible)
	                {
		                Properties.Add(custPropDescr);
	                }
                }
                else
                {
	                Properties.Add(propertyDescriptor);
                }
            }
        }

        /// <summary>
        /// Overridable factory; the new descriptor gets this descriptor's OwnerProperty and
        /// read-only flag.
        /// </summary>
        protected virtual CustomPropertyDescriptor CreateCustomPropertyDescriptor(IItemProperty itemProperty)
        {
            return new CustomPropertyDescriptor(itemProperty, OwnerProperty, _isReadOnly);
        }

        protected virtual CollectionPropertyDescriptor CreateCollectionPropertyDescriptor(IItemProperty itemProperty)
        {
            return new CollectionPropertyDescriptor(itemProperty, OwnerProperty, _isReadOnly);
        }

        /// <summary>
        /// Item properties implementing IItemPropertyCollection get a collection descriptor, all
        /// others a custom one; Owner is set to this so the descriptor can reach back to the
        /// descriptor that made it.
        /// </summary>
        protected virtual PropertyDescriptor CreatePropertyDescriptor(IItemProperty itemProperty)
        {
	        var descriptor = IsCollection(itemProperty) 
		        ? CreateCollectionPropertyDescriptor(itemProperty)
		        : (CustomPropertyDescriptor) CreateCustomPropertyDescriptor(itemProperty);

	        descriptor.Owner = this;
            return descriptor;
        }

        protected bool IsCollection(IItemProperty itemProp)
        {
            return itemProp is IItemPropertyCollection;
        }

        /// <summary>
        /// Filled only by FillProperties, which clears it at the start of each call.
        /// </summary>
        protected List<PropertyDescriptor> Properties { get; }
        #endregion
        
        #region properties

        /// <summary>
        /// Requires ItemObject to be non-null, which only the IItemObject-based constructors can
        /// break.
        /// </summary>
        public object Object => ItemObject.Object;

        /// <summary>
        /// The parent descriptor for a nested object; null for a top-level one.
        /// </summary>
        public ObjectTypeDescriptor Owner { get; set; }

        public CustomPropertyDescriptor OwnerProperty { get; set; }

        #endregion

        #region public


        /// <summary>
        /// Asks the descriptor for its owner with a null property descriptor. An IList owner is
        /// walked element by element, recursing into elements that are descriptors; other values
        /// are kept only if they are IItemObject. For example a list holding a descriptor, an item
        /// object and a string yields the first's item objects plus the item object, and the string
        /// is dropped.
        /// </summary>
        public static List<IItemObject> GetEditedItemObjects(ICustomTypeDescriptor typeDesc)
        {
            var objects = new List<IItemObject>();
            var value = typeDesc.GetPropertyOwner(null);
            if (value is IList list)
            {
                foreach (var v in list)
                {
	                if (v is ICustomTypeDescriptor objectTypeDescriptor)
	                {
		                objects.AddRange(GetEditedItemObjects(objectTypeDescriptor));
	                }
	                else
	                {
                        AddEditedItemObject(v, objects);
	                }
                }
            }
            else
            {
                AddEditedItemObject(value, objects);
            }
            return objects;
        }

        private static void AddEditedItemObject(object owner, List<IItemObject> objects)
        {
	        if (owner is IItemObject itemObject)
	        {
		        objects.Add(itemObject);
	        }
        }

        /// <summary>
        /// Same walk as GetEditedItemObjects but yields raw objects: IItemObject values are
        /// unwrapped and nulls are dropped, while plain non-null objects are kept.
        /// </summary>
        public static List<object> GetEditedObjects(ICustomTypeDescriptor typeDesc)
        {
            var objects = new List<object>();
            var value = typeDesc.GetPropertyOwner(null);
            if (value is IList list)
            {
                foreach (var v in list)
                {
	                if (v is ICustomTypeDescriptor td)
	                {
		                objects.AddRange(GetEditedObjects(td));
	                }
	                else
	                {
                        AddEditedObject(v, objects);
	                }
                }
            }
            else
            {
                AddEditedObject(value, objects);
            }
            return objects;
        }

        internal static void AddEditedObject(object owner, List<object> objects)
        {
            object objToEdit;
	        if (owner is IItemObject itemObject)
	        {
		        objToEdit = itemObject.Object;
	        }
	        else
	        {
		        objToEdit = owner;
	        }

	        if (objToEdit != null)
	        {
		        objects.Add(objToEdit);
	        }
        }
        #endregion

        /// <summary>
        /// The item object's own liveness wins. Otherwise the raw object is asked, and anything
        /// that does not implement BrineRiaAliveObject counts as alive.
        /// </summary>
        public bool IsAlive
        {
            get
            {
                if (ItemObject is BrineRiaAliveObject isAliveItemObject)
                {
                    return isAliveItemObject.IsAlive;
                }

				return !(Object is BrineRiaAliveObject isAliveObject) || isAliveObject.IsAlive;
            }
        }

        /// <summary>
        /// Raised with this descriptor as sender whenever the wrapped item reports a change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
    #endregion
}
