/*
 * Shows the properties of the selected object either in one shared property grid or in a custom
 * control named by an attribute on the object's class. For an IItemObject, the wrapped object's
 * class is checked first. Custom controls are created once per control type, cached, and kept in
 * step with the read-only flag. Both the grid and each custom control report changes through the
 * single PropertyValueChanged event. RefreshPropertyGrid re-shows a custom control by handing it
 * the object remembered by the last SelectObject.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Prisarix.Kit;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Studio.WPF.PropertyGrid;

namespace Prisarix.Controls.UI
{
    /// <summary>
    /// Свойства выбранного элемента окна состава структуры. Обычно это грид свойств; объект,
    /// класс которого помечен <see cref="StructureComposePropertyCustomControlAttribute"/>,
    /// показывается своим элементом управления. Элементы управления создаются по одному на тип
    /// и переиспользуются.
    /// </summary>
    public class StructureComposePropertyPageControl : UserControl
    {
        /// <summary>
        /// Only controls that implement IStructureComposePropertyCustomControl are ever added, so
        /// the casts in IsReadOnly always hold.
        /// </summary>
        private readonly Dictionary<Type, FrameworkElement> _customControls = new Dictionary<Type, FrameworkElement>();
        private bool _isReadOnly;
        /// <summary>
        /// Kept so that a refresh can pass the same object again to a custom control, which is
        /// refreshed only by being reselected.
        /// </summary>
        private object _selected;

        public StructureComposePropertyPageControl()
        {
            PropertyGrid = new PropertyGridView();
            PropertyGrid.PropertyValueChanged += (_, _) => OnPropertyValueChanged();
            Content = PropertyGrid;
        }

        /// <summary>
        /// Грид свойств
        /// </summary>
        public PropertyGridView PropertyGrid { get; }

        /// <summary>
        /// Происходит после изменения свойства выбранного объекта в гриде или в своем элементе
        /// управления.
        /// </summary>
        public event EventHandler PropertyValueChanged;

        /// <summary>
        /// Свойства только для чтения
        /// </summary>
        public bool IsReadOnly
        {
            get => _isReadOnly;
            set
            {
                _isReadOnly = value;
                PropertyGrid.IsReadOnly = value;
                foreach (var control in _customControls.Values)
                {
                    ((IStructureComposePropertyCustomControl)control).IsReadOnly = value;
                }
            }
        }

        /// <summary>
        /// Показывать описание выделенного свойства
        /// </summary>
        public bool ShowDescription
        {
            get => PropertyGrid.ShowDescription;
            set => PropertyGrid.ShowDescription = value;
        }

        /// <summary>
        /// Окно-владелец для диалогов редакторов свойств
        /// </summary>
        public object ParentForm
        {
            get => PropertyGrid.ParentForm;
            set => PropertyGrid.ParentForm = value;
        }

        /// <summary>
        /// Показывает свойства объекта: своим элементом управления его класса или гридом.
        /// </summary>
        public void SelectObject(object obj)
        {
            _selected = obj;
            var custom = GetCustomControl(obj);
            if (custom == null)
            {
                PropertyGrid.Select(obj);
                Content = PropertyGrid;
                return;
            }

            // Clearing the grid keeps it from holding the previous object while it is hidden
            // behind the custom control.
            PropertyGrid.Select(null);
            ((IStructureComposePropertyCustomControl)custom).SelectObject(obj);
            Content = custom;
        }

        /// <summary>
        /// Перечитывает свойства показанного объекта.
        /// </summary>
        public void RefreshPropertyGrid()
        {
            // The current Content shows which viewer is active, and only that viewer is refreshed.
            if (ReferenceEquals(Content, PropertyGrid))
            {
                PropertyGrid.RefreshPropertyGrid();
            }
            else if (Content is IStructureComposePropertyCustomControl custom && _selected != null)
            {
                custom.SelectObject(_selected);
            }
        }

        private FrameworkElement GetCustomControl(object obj)
        {
            // When an IItemObject has a non-null Object, the wrapped object's class is searched
            // for the attribute first, and the wrapper's class is the fallback.
            var target = obj is Prisarix.Reflection.IItemObject itemObject && itemObject.Object != null ? itemObject.Object : obj;
            var attribute = target?.GetType().GetCustomAttribute<StructureComposePropertyCustomControlAttribute>(true)
                            ?? obj?.GetType().GetCustomAttribute<StructureComposePropertyCustomControlAttribute>(true);
            var controlType = attribute?.ControlType;
            if (controlType == null)
            {
                return null;
            }

            if (_customControls.TryGetValue(controlType, out var control))
            {
                return control;
            }

            // This needs a public parameterless constructor. A type that is not a
            // FrameworkElement, or lacks the interface, yields null and the grid is used. Such a
            // type is not cached, so it is created again on every selection.
            control = Activator.CreateInstance(controlType) as FrameworkElement;
            if (!(control is IStructureComposePropertyCustomControl customControl))
            {
                return null;
            }

            // A new control must get the current flag here, because the IsReadOnly setter reaches
            // only the controls already in the cache.
            customControl.IsReadOnly = _isReadOnly;
            customControl.PropertyChanged += (_, _) => OnPropertyValueChanged();
            _customControls.Add(controlType, control);
            return control;
        }

        private void OnPropertyValueChanged()
        {
            PropertyValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
