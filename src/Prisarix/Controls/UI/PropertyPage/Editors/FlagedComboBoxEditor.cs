/*
 * Edits a list-valued property in the property grid as a line of text plus a drop-down of check
 * boxes. The row view model supplies the current list, and the property's type converter supplies
 * the allowed values; the popup is rebuilt from both each time it opens. A change to any box
 * writes a whole new list to the row, ordered as the converter lists the values, and refreshes the
 * text. Otherwise the text updates only when the data context changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Prisarix.Studio.WPF.PropertyGrid;

namespace Prisarix.Controls.UI.PropertyPage.Editors
{
    /// <summary>
    /// Редактор свойства-списка в гриде свойств: выбранные значения через запятую и выпадающий
    /// список флажков, по одному на каждое допустимое значение. Допустимые значения дает
    /// конвертер свойства (его стандартные значения, например ValueListConverter); отмечены те,
    /// что есть в текущем списке. Отметка флажка записывает в свойство новый список отмеченных
    /// значений в порядке конвертера. Контекст данных редактора – строка грида
    /// (<see cref="PropertyViewModel"/>).
    /// </summary>
    public sealed class FlagedComboBoxEditor : UserControl
    {
        /// <summary>
        /// Used only to join values for display; the written list is never built from this text.
        /// </summary>
        private const string Separator = ", ";

        private readonly TextBlock _text;
        private readonly ToggleButton _dropButton;
        private readonly Popup _popup;
        private readonly StackPanel _itemsPanel;
        /// <summary>
        /// Set while FillItems builds the boxes, so CheckBoxChanged ignores any event raised during
        /// the rebuild and never writes then.
        /// </summary>
        private bool _isFilling;

        public FlagedComboBoxEditor()
        {
            _text = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Center,
                TextTrimming = TextTrimming.CharacterEllipsis,
                Margin = new Thickness(2, 0, 2, 0)
            };

            // Docked right, so the button sits at the right edge whatever the text length.
            _dropButton = new ToggleButton { Content = "▾", Width = 22, Padding = new Thickness(0) };
            DockPanel.SetDock(_dropButton, Dock.Right);

            _itemsPanel = new StackPanel { Margin = new Thickness(4) };
            // Placed below the editor and sized in OpenPopup to at least the editor's width; the
            // scroll viewer caps the list at 300 units tall.
            _popup = new Popup
            {
                PlacementTarget = this,
                Placement = PlacementMode.Bottom,
                StaysOpen = false,
                Child = new Border
                {
                    BorderThickness = new Thickness(1),
                    BorderBrush = SystemColors.ActiveBorderBrush,
                    Background = SystemColors.WindowBrush,
                    Child = new ScrollViewer { MaxHeight = 300, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Content = _itemsPanel }
                }
            };

            // The button and the popup stay in step: checking opens a freshly filled list,
            // unchecking closes it, and a popup closed any other way, such as by a click outside
            // since StaysOpen is false, unchecks the button.
            _dropButton.Checked += (_, _) => OpenPopup();
            _dropButton.Unchecked += (_, _) => _popup.IsOpen = false;
            _popup.Closed += (_, _) => _dropButton.IsChecked = false;
            DataContextChanged += (_, _) => RefreshText();

            var panel = new DockPanel { LastChildFill = true };
            panel.Children.Add(_dropButton);
            panel.Children.Add(_text);
            // The popup is a child of the panel, so it belongs to the editor's tree, while its
            // content shows above the grid.
            panel.Children.Add(_popup);
            Content = panel;
        }

        private PropertyViewModel Row => DataContext as PropertyViewModel;

        /// <summary>
        /// Текущие значения свойства; пусто, если свойство не список.
        /// </summary>
        private List<object> CurrentValues()
        {
            // A string is IEnumerable too, so it is excluded; without that, a value "ab" would
            // read as the two characters a and b.
            return Row?.NotConvertedValue is IEnumerable values && !(values is string)
                ? values.Cast<object>().ToList()
                : new List<object>();
        }

        /// <summary>
        /// Допустимые значения – стандартные значения конвертера свойства.
        /// </summary>
        private List<object> StandardValues()
        {
            // Returns an empty list when the row, property or converter is missing or the
            // converter offers no standard values, which leaves the popup with no boxes.
            var row = Row;
            var converter = row?.Property?.Converter;
            if (converter == null)
            {
                return new List<object>();
            }

            var context = row.GetDescriptorContext();
            if (!converter.GetStandardValuesSupported(context))
            {
                return new List<object>();
            }

            // A null collection from the converter also gives an empty list.
            return converter.GetStandardValues(context)?.Cast<object>().ToList() ?? new List<object>();
        }

        private void RefreshText()
        {
            _text.Text = string.Join(Separator, CurrentValues().Select(v => v?.ToString() ?? string.Empty));
        }

        private void OpenPopup()
        {
            // Filling happens before opening, so the boxes match the property's value at the
            // moment of opening.
            FillItems();
            _popup.MinWidth = ActualWidth;
            _popup.IsOpen = true;
        }

        /// <summary>
        /// Строит флажки по допустимым значениям; отмечены входящие в текущий список.
        /// </summary>
        private void FillItems()
        {
            _isFilling = true;
            try
            {
                _itemsPanel.Children.Clear();
                var row = Row;
                if (row?.Property == null)
                {
                    // The panel has already been cleared, so a row without a property opens an
                    // empty popup, and finally still resets the flag.
                    return;
                }

                var current = CurrentValues();
                foreach (var value in StandardValues())
                {
                    var checkBox = new CheckBox
                    {
                        Content = value?.ToString() ?? string.Empty,
                        IsChecked = current.Contains(value),
                        IsEnabled = row.IsEnabled,
                        Margin = new Thickness(0, 1, 0, 1),
                        Tag = value
                    };
                    // Handlers are attached after IsChecked is set, so the initial check state
                    // raises nothing.
                    checkBox.Checked += CheckBoxChanged;
                    checkBox.Unchecked += CheckBoxChanged;
                    _itemsPanel.Children.Add(checkBox);
                }
            }
            finally
            {
                _isFilling = false;
            }
        }

        private void CheckBoxChanged(object sender, RoutedEventArgs e)
        {
            var row = Row;
            var property = row?.Property;
            // Nothing is written for a read-only property, for a missing row or property, or while
            // the boxes are being built.
            if (_isFilling || property == null || property.IsReadOnly)
            {
                return;
            }

            // The query runs lazily in panel order, which is the converter's order. With allowed
            // values A, B and C, a current list [C, A] and B then checked, the new list is [A, B,
            // C].
            var checkedValues = _itemsPanel.Children.OfType<CheckBox>()
                .Where(box => box.IsChecked == true)
                .Select(box => box.Tag);

            // A new list of the property's own type, so the setter sees a changed value.
            var list = property.PropertyType.IsInterface || property.PropertyType.IsAbstract
                ? new List<object>()
                : Activator.CreateInstance(property.PropertyType) as IList;
            // A created object that is not an IList leaves the property unchanged.
            if (list == null)
            {
                return;
            }

            foreach (var value in checkedValues)
            {
                list.Add(value);
            }

            // The text is refreshed by hand, because writing the value raises no
            // DataContextChanged.
            row.Value = list;
            RefreshText();
        }
    }
}
