/*
 * A record whose content is a live object of its data type, created on first use. The first read
 * of Object creates the instance, loads it, gives it the record Id, hooks its image and
 * kit-structure notifications, and sets IsObjectLoaded. ResetObject drops the instance so that the
 * next read builds a new one. Weak-event callbacks turn category changes into OnCategoryChanged
 * and kit structure changes into SaveObject.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using Prisarix.Kit.PropertyPage;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Wpf.WeekEventManagers;

namespace Prisarix.Data
{
    internal sealed class ReflectionDataObject : DataObject, ICwWeakEventListener
    {
        private object _object;
#region Конструктор

        public ReflectionDataObject(DataType dataType)
            : base(dataType)
        { }

#endregion Конструктор
#region Методы

        /// <summary>
        /// Dispatches on the manager type: the two handled managers return true, and any other
        /// returns false.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(CategoryChangedWeakEventManager))
            {
                CatProvCategoryChanged();
                return true;
            }
            if (managerType == typeof(DbKit.DbKitStructureChangedWeakEventManager))
            {
                // A change to a kit's structure is saved straight back to the record from the
                // current object.
                KitStructureChanged(sender, e);
                return true;
            }
            
            return false;
        }

#endregion Методы
#region Поля

        private object SetObject
        {
            set
            {
                // Listeners move only when a different object is assigned; assigning the same
                // instance again changes nothing.
                if (_object == null || _object != value)
                {
                    ICategoryProvider categoryProvider = _object as ICategoryProvider;
                    if (categoryProvider != null && _object != null)
                        CategoryChangedWeakEventManager.RemoveListener(categoryProvider, this);

                    _object = value;
                    categoryProvider = _object as ICategoryProvider;
                    if (categoryProvider != null)
                        CategoryChangedWeakEventManager.AddListener(categoryProvider, this);
                }
            }
        }

#endregion Поля
#region Свойства

        /// <summary>
        /// Основной объект. 
        /// </summary>
        public override object Object
        {
            get
            {
                if (_object == null)
                {
                    // The instance is stored first so that LoadObject and the later steps work on
                    // _object; IsObjectLoaded is set only after everything is wired.
                    SetObject = DataType.CreateInstance();
                    LoadObject(_object, true);
                    // Objects that track their database Id receive this record's Id after loading.
                    if (_object is IDbIdProvider id)
                        id.DbId = Id;

                    if (_object is IPropertyGridImageProvider imageProvider)
                        imageProvider.PropertyGridImageChanged += ImageProviderOnPropertyGridImageChanged;

                    (_object as DbKit)?.SubscribeStructureChanged(this);

                    IsObjectLoaded = true;
                }

                return _object;
            }
        }
        
        private void KitStructureChanged(object sender, EventArgs e)
        {
            SaveObject(Object);
        }

        private void ImageProviderOnPropertyGridImageChanged(object sender, EventArgs eventArgs)
        {
            OnPropertyGridImageChanged();
        }
        public override void ResetObject()
        {
            // The image handler is detached before the reference is dropped; the next Object read
            // creates and loads a new instance.
            if (_object is IPropertyGridImageProvider provider)
                provider.PropertyGridImageChanged -= ImageProviderOnPropertyGridImageChanged;

            _object = null;
        }


        /// <summary>
        /// Категория записи. 
        /// </summary>
        public override string Category
        {
            get
            {
                DataTypedSource dataTypedSource = DataTypedSource;
                // Throws when the record has no typed source. Only when the data type implements
                // ICategoryProvider does reading Object here create the instance, so that its own
                // Category is returned.
                Guard.ThrowIf.Variable.IsNull(dataTypedSource, nameof(dataTypedSource));

                if (typeof(ICategoryProvider).IsAssignableFrom(dataTypedSource!.DataType!.Type))
                    if (Object is ICategoryProvider provider)
                        return provider.Category;
                return base.Category;
            }
            set => base.Category = value;
        }
        
        private void CatProvCategoryChanged() 
        {
            OnCategoryChanged();
        }

        /// <summary>
        /// Set only by the Object getter. The field classes use it to decide whether to write
        /// values into the object.
        /// </summary>
        public bool IsObjectLoaded { get; private set; }

#endregion Свойства
        
        public override string ToString()
        {
            // The record's Text is what lists and debuggers show for it.
            return Text;
        }

    }
}
