/*
 * Provides a property-grid editor that lets the user pick a water tube configuration from a combo
 * box filled by the water system configuration service. The control takes a PropertyViewModel from
 * its DataContext, reads the edited property's value and selects the matching combo box item. It
 * syncs again whenever the view model raises PropertyChanged. The edit button opens the
 * configuration settings window, then reloads the list and selects either the window's choice or
 * the earlier selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.WaterSystems;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Reflection;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Pipes
{
    public sealed partial class ConfigurationSelectorEditor : UserControl
    {
        /// <summary>
        /// Holds the current view model so that its PropertyChanged handler can be detached before
        /// a new DataContext is adopted.
        /// </summary>
        private PropertyViewModel _propertyViewModel;

        readonly IWaterSystemConfigurationService _waterSystemConfigurationService;
        /// <summary>
        /// Throws if the combo box named in XAML does not exist yet, so every use must come after
        /// InitializeComponent.
        /// </summary>
        private ComboBox ComboBoxInner => _comboBox ?? throw new NullReferenceException();
        public ConfigurationSelectorEditor()
        {
            // Must run first, because FillComboBox and the handlers below go through
            // ComboBoxInner, which needs the XAML elements.
            InitializeComponent();
            _waterSystemConfigurationService = CwPlatform.ResolveNotNull<IWaterSystemConfigurationService>();

            FillComboBox();

            ComboBoxInner.SelectionChanged += (o, e) =>
            {
            };

            // Each DataContext change moves the subscription to the new view model and syncs the
            // selection.
            DataContextChanged += (o, e) =>
            {
                SetSelectedConfig();
            };
        }

        void FillComboBox()
        {
            ComboBoxInner.ItemsSource = _waterSystemConfigurationService.WaterSystemsByType();
        }

        private void SetSelectedConfig()
        {
            // Unhooking the old view model keeps its later changes from moving this editor's
            // selection.
            if (_propertyViewModel != null)
            {
                _propertyViewModel.PropertyChanged -= PropertyViewModelPropertyChanged;
            }

            _propertyViewModel = DataContext as PropertyViewModel;

            if (_propertyViewModel != null)
            {
                _propertyViewModel.PropertyChanged += PropertyViewModelPropertyChanged;
            }

            // Runs even when the new DataContext is not a PropertyViewModel, in which case
            // OnPropertySetValue does nothing.
            OnPropertySetValue();
        }

        private void PropertyViewModelPropertyChanged(object sender,
        PropertyChangedEventArgs e)
        {
            OnPropertySetValue();
        }

        private void OnPropertySetValue()
        {
            if (_propertyViewModel != null)
            {
                var rawValue = _propertyViewModel.Property.GetValue(_propertyViewModel.Instance);

                IWaterTubeConfiguration config = null;

                // A value wrapped in a type descriptor is unwrapped to the first of its edited
                // objects; if there are none, config stays null.
                if (rawValue is ICustomTypeDescriptor td)
                {
                    var editedObjects = ObjectTypeDescriptor.GetEditedObjects(td);

                    if (editedObjects.Count > 0)
                    {
                        config = editedObjects[0] as IWaterTubeConfiguration;
                    }
                }
                else
                {
                    config = rawValue as IWaterTubeConfiguration;
                }

                // Skips the assignment when the same instance is already selected.
                if (!ReferenceEquals(ComboBoxInner.SelectedValue, config))
                {
                    // GetComboBoxItem swaps config for the list's own instance with the same Id,
                    // so the selection matches by Id rather than by reference.
                    ComboBoxInner.SelectedValue = GetComboBoxItem(config);
                }
            }
        }

        /// <summary>
        /// Returns the item whose Id equals val's Id; if none matches, val is appended to the items
        /// source and returned, and a null val returns null without touching the list.
        /// </summary>
        private object GetComboBoxItem(IWaterTubeConfiguration val)
        {
            foreach (IWaterTubeConfiguration config in ComboBoxInner.Items)
            {
                if (val != null && config.Id == val.Id)
                {
                    return config;
                }
            }

            // Appending keeps a configuration that the service list lacks selectable.
            if (val != null)
            {
                ((List<IWaterTubeConfiguration>)ComboBoxInner.ItemsSource).Add(val);
            }

            return val;
        }

        private void _editBtn_Click(object sender, RoutedEventArgs e)
        {
            var form = new TubeConfigurationSettingsWindow(_waterSystemConfigurationService)
            {
                SelectedConfiguration = ComboBoxInner.SelectedValue as IWaterTubeConfiguration,
            };

            form.UpdateButton.Visibility = Visibility.Hidden;

            // When the dialog returns true, the list is reloaded and the window's chosen
            // configuration is selected; otherwise the list is still reloaded and the earlier
            // selection is put back.
            if (form.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>()) == true)
            {
                FillComboBox();

                ComboBoxInner.SelectedValue = form.SelectedConfiguration;
            }
            else
            {
                // Captured before FillComboBox replaces ItemsSource, which can reset the
                // selection.
                var selectedConfiguration = ComboBoxInner.SelectedValue;

                FillComboBox();

                ComboBoxInner.SelectedValue = selectedConfiguration;
            }
        }
    }
}
