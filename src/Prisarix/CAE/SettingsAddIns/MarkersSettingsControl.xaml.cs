/*
 * Shows filter markers and their values as a two-level tree in a WPF settings page, where the user
 * can add, remove and rename them. The control passes tree selection and button clicks to a view
 * model. The view model's root wrapper builds one MarkerWrapper per marker from the marker
 * manager, and each MarkerWrapper holds one MarkerValueWrapper per value. Add and remove go
 * through ICompositeWrapper, and each wrapper changes both the manager and its own Children, so
 * the tree and the model stay in step. A rename is refused with a message box when a sibling
 * already has that name.
 */
using Prisarix.CAE.Model.Markers;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Studio.WPF.TreeControl;
using Prisarix.Utils;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Localization = Prisarix.Acad.Localization;
using Prisarix.Extensions;
using Prisarix.CAE.Model;
using Prisarix.CAE.Localization;

namespace Prisarix.CAE.SettingsAddIns
{
    public partial class MarkersSettingsControl : UserControl
    {
        public MarkersSettingsControl() => InitializeComponent();

        /// <summary>
        /// Only this constructor creates the view model; ViewModel is a cast of DataContext and is
        /// null when DataContext holds anything else.
        /// </summary>
        public MarkersSettingsControl(IMarkerManager manager) : this() => DataContext = new MarkersSettingsControlViewModel(manager);
        private MarkersSettingsControlViewModel ViewModel => DataContext as MarkersSettingsControlViewModel;
        private void AddButtonClick(object sender, RoutedEventArgs e) => ViewModel.AddChild();
        private void RemoveButtonClick(object sender, RoutedEventArgs e) => ViewModel.RemoveChild();

        private void TreeControlSelectionChanged(object sender, EventArgs e)
        {
            if(sender is TreeControl treeControl)
            {
                // Only the first selected node is used. An empty selection sets SelectedItem to
                // null, and the null-conditional calls in AddChild and RemoveChild then do
                // nothing.
                ViewModel.SelectedItem = treeControl.SelectedItems.FirstOrDefault();
            }
        }
    }

    /// <summary>
    /// Binding source for the tree: exposes the root node and the current selection, and routes add
    /// and remove to the right wrapper.
    /// </summary>
    sealed internal class MarkersSettingsControlViewModel : INotifyPropertyChanged
    {
        private readonly ItemComposite _root;
        private IItem _selectedItem;

        public MarkersSettingsControlViewModel(IMarkerManager manager)
        {
            // The root wrapper reads the manager's markers once, here, to build the whole tree;
            // its Text is the localized caption shown for the top node.
            _root = new RootMarkerWrapper(manager)
            {
                Text = LocalizationManagerExtension.GetLocalizedString(Prisarix.Acad.Localization.CadToolwareLocalizationDictionary.МаркерыФильтрации),
            };
        }

        public IItem Root => _root;

        public IItem SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        /// <summary>
        /// Adding acts on the selected node itself. On the root it creates a marker, on a marker it
        /// creates a value, and on a value nothing happens because a value is not a composite
        /// wrapper.
        /// </summary>
        public void AddChild()
        {
            (SelectedItem as ICompositeWrapper)?.AddChild();
        }

        /// <summary>
        /// Removing goes through the selected node's parent. A selected value is removed by its
        /// marker, and a selected marker is removed by the root; a parent that is not a composite
        /// wrapper makes this a no-op.
        /// </summary>
        public void RemoveChild()
        {
            (SelectedItem?.Parent as ICompositeWrapper)?.RemoveChild(SelectedItem);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    class MarkerValueWrapper : Item
    {
        /// <summary>
        /// Owning marker, kept so a rename can be checked against the other values of the same
        /// marker.
        /// </summary>
        private readonly IMarker _marker;

        public MarkerValueWrapper(IMarker marker, MarkerValue markerValue)
        {
            _marker = marker;
            MarkerValue = markerValue;
        }

        public MarkerValue MarkerValue { get; }

        [Reflection.Property(Text = PlatformLocalizationDictionary.Имя)]
        [PropertyOrder(100)]
        public override string Text
        {
            get => MarkerValue.Name;
            set
            {
                // The value is excluded by reference, so re-entering its own name passes. The
                // comparison is case-sensitive: with values "A" and "B", renaming "B" to "A" shows
                // the warning and leaves "B", while "a" is accepted.
                if (_marker.MarkerValues.Any(mv => !ReferenceEquals(mv, MarkerValue) && mv.Name == value))
                {
                    CwPlatform.ResolveNotNull<IMessageBox>()
                        .Show(CaeProjectLocalizationDictionary.ЗначениеСТакимИменемУжеСуществует, PlatformLocalizationDictionary.Внимание);
                    return;
                }
                MarkerValue.Name = value;
                // Raised only after a successful rename, so a refused name does not refresh the
                // node.
                OnTextChanged();
            }
        }        
    }

    class MarkerWrapper : ItemComposite, ICompositeWrapper
    {
        private readonly IMarkerManager _markerManager;

        public MarkerWrapper(IMarker marker, IMarkerManager manager)
        {
            Marker = marker;
            _markerManager = manager;
            Marker.MarkerValues
                .ForEach(mv => Children.Add(new MarkerValueWrapper(Marker, mv)));
        }

        public IMarker Marker { get; }

        [Reflection.Property(Text = PlatformLocalizationDictionary.Имя)]
        [PropertyOrder(100)]
        public override string Text
        {
            get => Marker.Name;
            set
            {
                // Marker names must be unique across all of the manager's markers, using the same
                // self-exclusion by reference as value names.
                if (_markerManager.Markers.Any(m => !ReferenceEquals(m, Marker) && m.Name == value))
                {
                    CwPlatform.ResolveNotNull<IMessageBox>()
                        .Show(CaeProjectLocalizationDictionary.МаркерСТакимИменемУжеСуществует, PlatformLocalizationDictionary.Внимание);
                    return;
                }
                Marker.Name = value;
                OnTextChanged();
            }
        }

        /// <summary>
        /// The editor offers the marker's current values through MarkersValuesProvider, and the
        /// setter hands the choice to the marker.
        /// </summary>
        [Reflection.Property(Text = CaeProjectLocalizationDictionary.АктивныйМаркер, TypeConverter = typeof(MarkersValuesProvider), HasResetMenuItem = true)]
        [PropertyOrder(200)]
        public MarkerValue ActiveMarker
        {
            get => Marker.ActiveMarkerValue;
            set
            {
                Marker.SetActiveValue(value);
            }
        }

        public void AddChild()
        {
            // The manager creates the value under this marker's Id first, and the new wrapper then
            // makes it visible in the tree.
            Children.Add(new MarkerValueWrapper(Marker, _markerManager.CreateNewMarkerValue(Marker.Id)));
        }

        public void RemoveChild(IItem child)
        {
            // Only value nodes can be removed here; any other item is ignored.
            if (child is not MarkerValueWrapper markerValueWrapper)
            {
                return;
            }
            // The value leaves the model before it leaves the tree.
            _markerManager.RemoveMarkerValue(Marker.Id, markerValueWrapper.MarkerValue.Id);
            Children.Remove(markerValueWrapper);
        }

        private class MarkersValuesProvider : ValueListConverter<MarkerWrapper, MarkerValue>
        {
            protected override System.Collections.Generic.List<MarkerValue> GetValues(MarkerWrapper container)
            {
                return container.Marker.MarkerValues;
            }
        }
    }

    class RootMarkerWrapper : ItemComposite, ICompositeWrapper
    {
        private readonly IMarkerManager _markerManager;

        public RootMarkerWrapper(IMarkerManager manager)
        {
            _markerManager = manager;
            // One wrapper per marker, in the order the manager lists them.
            _markerManager.Markers.Select(m => new MarkerWrapper(m, manager)).ForEach(Children.Add);
        }

        public void AddChild()
        {
            Children.Add(new MarkerWrapper(_markerManager.CreateNewMarker(), _markerManager));
        }

        public void RemoveChild(IItem child)
        {
            if (child is not MarkerWrapper markerWrapper)
            {
                return;
            }
            // The node leaves the tree before the marker is removed from the manager, the reverse
            // of the order used for values.
            Children.Remove(markerWrapper);
            _markerManager.RemoveMarker(markerWrapper.Marker.Id);
        }
    }
}
