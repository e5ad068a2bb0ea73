/*
 * Exposes one floor contour as a single property grid row whose value is the Evos level bound to
 * that floor. The row writes a level by storing its Path string in the floor's EvosBinding, and
 * reads it by matching that string against the shared level list, so a stored path with no
 * matching level reads as null. The choices come from a type converter built lazily over the same
 * list. Value changes are raised through an EventSet keyed by owner. The metadata members are
 * fixed: writable, visible, and no custom attributes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using Evos.Api.Model.Read;
using Prisarix.Acad.BuildingModel;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.Ui.PropertyGrids
{
    public sealed class FloorContourItemProperty : ItemComposite, IItemProperty
    {
        private readonly IBuildingModelFloorContour _floor;
        private readonly List<EvosLevelLocation> _levels;
        private readonly EventSet _eventSet = new EventSet();

        private TypeConverter _typeConverter;
        
        /// <summary>
        /// order sets both the display name and the sort position, and the title it produces also
        /// becomes Name and therefore PropertyName.
        /// </summary>
        public FloorContourItemProperty(IBuildingModelFloorContour floor, List<EvosLevelLocation> levels, int order)
        {
            Guard.ThrowIf.Argument.IsNull(floor, nameof(floor));
            Guard.ThrowIf.Argument.IsNull(levels, nameof(levels));

            _floor = floor;
            _levels = levels;

            var title = _floor.DisplayName(order);
            
            this.Text = title;
            this.Category = GalmeriaEvosToolsLocalizationDictionary.СоответствиеЭтажей.GetLocalizedString();
            // The description is the localized prompt followed by the floor title in double
            // quotes.
            this.Description = GalmeriaEvosToolsLocalizationDictionary.ВыберитеУровеньДля.GetLocalizedString()
                               + " \""
                               + title
                               + "\"";
            this.PropertyOrder = order;
            this.Name = title;
            this.HasResetMenuItem = true;
        }
        
        /// <summary>
        /// IsReadOnly is always false and Visible always true here, so this currently returns true.
        /// </summary>
        public bool ExportToExcel
        {
            get
            {
                if (IsReadOnly) return false;

                return Visible;
            }
        }

        public string PropertyName => this.Name;
     
        public bool HasResetMenuItem { get; set; }

        public Type AdvancedMenuAttribute { get; set; }
   
        public IItemType ItemType => Parent as IItemType;
        
        public int PropertyOrder { get; set; }
        public object CreateInstance()
        {
            return null;
        }

        public object Editor { get; set; }

        public Type GetPropertyType()
        {
            return PropertyType;
        }

        /// <summary>
        /// A non-IItemObject becomes null, which makes no difference because GetValue does not use
        /// the owner.
        /// </summary>
        public object GetPropertyValue(object obj)
        {
            return GetValue(obj as IItemObject);
        }

        /// <summary>
        /// Returns null when the floor has no binding or no stored name. Otherwise it returns the
        /// first non-null level whose Path equals the name, or null if none does: stored "L2" with
        /// paths "L1" and "L2" returns the second level.
        /// </summary>
        public object GetValue(IItemObject owner)
        {
            if (_floor.EvosBinding == null)
                return null;
            
            var currentPath = _floor.EvosBinding.EvosFloorName;
            if (currentPath == null)
                return null;

            return _levels.FirstOrDefault(x => x != null && x.Path == currentPath);
        }
         
        /// <summary>
        /// Without a binding nothing is stored and no event is raised. A null value clears the name
        /// and an EvosLevelLocation stores its Path. Any other value leaves the name as it is but
        /// still raises the change event.
        /// </summary>
        public void SetValue(IItemObject owner, object value)
        {
            if (_floor.EvosBinding == null)
                return;

            if (value == null)
            {
                _floor.EvosBinding.EvosFloorName = null;
            }

            if (value is EvosLevelLocation location)
            {
                _floor.EvosBinding.EvosFloorName = location.Path;
            }
                
            OnValueChanged(owner);
        }

        public Type PropertyType => typeof(EvosLevelLocation);

        public void SetPropertyValue(object obj, object value)
        {
            SetValue(obj as IItemObject, value);
        }

        /// <summary>
        /// Handlers are registered under the given owner, and OnValueChanged raises with the owner
        /// passed to SetValue, so add and remove must use the same owner object.
        /// </summary>
        public void AddValueChangedHandler(object owner, EventHandler eventHandler)
        {
            _eventSet.RegisterEventHandler(owner, eventHandler);
        }

        public void RemoveValueChangedHandler(object owner, EventHandler eventHandler)
        {
            _eventSet.DeregisterEventHandler(owner, eventHandler);
        }

        void OnValueChanged(object owner)
        {
            _eventSet.RaiseEvent(owner, this, EventArgs.Empty);
        }

        /// <summary>
        /// Built on first read over the same level list. An assigned converter replaces it, and
        /// assigning null makes the next read build a new one.
        /// </summary>
        public TypeConverter TypeConverter
        {
            get => _typeConverter
                   ?? (_typeConverter = new EvosLevelsValuesProvider(_levels));
            set => _typeConverter = value;
        }
        /// <summary>
        /// The row carries no attributes, so attribute lookups get empty arrays or default.
        /// </summary>
        public T[] GetCustomAttributes<T>(bool inherit) where T : Attribute
        {
            return new T[0];
        }

        public object[] GetCustomAttributes(bool inherit)
        {
            return new object[0];
        }

        public T GetCustomAttribute<T>(bool inherit) where T : Attribute
        {
            return default(T);
        }

        /// <summary>
        /// The setters of these fixed flags discard the assigned value.
        /// </summary>
        public bool IsReadOnly
        {
            get => false;
            set { }
        }

        public bool Visible
        {
            get => true;
            set { }
        }
        public bool DynamicPropertyCategory
        {
            get => false;
            set { }
        }

        public string DynamicCategoryProp
        {
            get => string.Empty;
            set { }
        }

        public bool DynamicReadOnly { get; set; }

        public string DynamicReadOnlyProp { get; set; }

        public bool IsEditableInGroup
        {
            get => true;
            set { }
        }

        public Type EditorType { get; set; }

        public IPropertyImageProvider PropertyImageProvider => null;
    }
}
