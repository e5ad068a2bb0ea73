/*
 * Edits a flags value in a property grid row. A one-way bound text shows the row's value string,
 * and a toggle button opens a popup with one checkbox per flag. Each time the popup opens, the
 * checkboxes are rebuilt from the row's unconverted value. They come from a converter supplied by
 * the resolved provider or, when there is none, from the enum's single-bit members. Each checkbox
 * change updates its item, recombines all items into one value the same way and assigns it to the
 * row's Value. The toggle button and the popup keep each other's open state in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Prisarix.Kit.CheckableItem;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Utils;

namespace Prisarix.Controls.UI.PropertyPage.Editors
{
    /// <summary>
    /// Редактор свойства-набора флагов в гриде свойств: текст значения и выпадающий список
    /// флажков, по одному на флаг. Флаги и значение преобразует конвертер, который для типа
    /// свойства дает <see cref="IFlagedEditorValuesConverterProvider"/>; без него флагами служат
    /// ненулевые однобитовые члены перечисления с атрибутом <see cref="FlagsAttribute"/>.
    /// Контекст данных редактора – строка грида (<see cref="PropertyViewModel"/>).
    /// </summary>
    public sealed class FlagedEnumEditor : UserControl
    {
        private readonly ToggleButton _dropButton;
        private readonly Popup _popup;
        private readonly StackPanel _itemsPanel;
        /// <summary>
        /// Items of the open list, in checkbox order. Each checkbox holds its item in Tag, so
        /// Combine reads the states the user set. Replaced on every fill and never null.
        /// </summary>
        private List<ICheckableItem> _items = new List<ICheckableItem>();
        /// <summary>
        /// True while FillItems builds checkboxes, so CheckBoxChanged writes nothing back during a
        /// fill.
        /// </summary>
        private bool _isFilling;

        public FlagedEnumEditor()
        {
            var text = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Center,
                TextTrimming = TextTrimming.CharacterEllipsis,
                Margin = new Thickness(2, 0, 2, 0)
            };
            // One-way, because the text only mirrors the row; the value changes through the
            // checkboxes.
            text.SetBinding(TextBlock.TextProperty, new Binding(nameof(PropertyViewModel.ValueString)) { Mode = BindingMode.OneWay });

            _dropButton = new ToggleButton { Content = "▾", Width = 22, Padding = new Thickness(0) };
            DockPanel.SetDock(_dropButton, Dock.Right);

            _itemsPanel = new StackPanel { Margin = new Thickness(4) };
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

            _dropButton.Checked += (_, _) => OpenPopup();
            _dropButton.Unchecked += (_, _) => _popup.IsOpen = false;
            // StaysOpen is false, so a click outside closes the popup. Unchecking the button here
            // keeps it in step, so the next click opens the list again instead of only unchecking
            // the button.
            _popup.Closed += (_, _) => _dropButton.IsChecked = false;

            var panel = new DockPanel { LastChildFill = true };
            panel.Children.Add(_dropButton);
            panel.Children.Add(text);
            panel.Children.Add(_popup);
            Content = panel;
        }

        /// <summary>
        /// Null while the data context is not a grid row; the fill then shows an empty list and
        /// changes are not written.
        /// </summary>
        private PropertyViewModel Row => DataContext as PropertyViewModel;

        private void OpenPopup()
        {
            // The list is rebuilt on each opening, so the checkboxes follow the value as it is
            // now, even if it changed elsewhere since the last opening.
            FillItems();
            // The list is at least as wide as the editor.
            _popup.MinWidth = ActualWidth;
            _popup.IsOpen = true;
        }

        /// <summary>
        /// Строит флажки по текущему значению свойства.
        /// </summary>
        private void FillItems()
        {
            _isFilling = true;
            try
            {
                _itemsPanel.Children.Clear();
                var row = Row;
                var property = row?.Property;
                if (property == null)
                {
                    _items = new List<ICheckableItem>();
                    return;
                }

                // A converter from the provider takes over both directions; otherwise enum members
                // are used. ToList below reads a lazy sequence once, because enumerating it again
                // would create fresh items whose states differ from the checkboxes'.
                var converter = GetConverter(property.PropertyType);
                _items = (converter != null
                             ? converter.Convert(property.PropertyType, row.NotConvertedValue)
                             : EnumFlagItem.Create(property, row.NotConvertedValue))
                         ?.ToList() ?? new List<ICheckableItem>();

                foreach (var item in _items)
                {
                    // Disabled when the row is, so a disabled property shows its flags without
                    // letting them change.
                    var checkBox = new CheckBox
                    {
                        Content = item.Text,
                        IsChecked = item.IsChecked,
                        IsEnabled = row.IsEnabled,
                        Margin = new Thickness(0, 1, 0, 1),
                        Tag = item
                    };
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
            if (_isFilling || !(sender is CheckBox checkBox) || !(checkBox.Tag is ICheckableItem item))
            {
                return;
            }

            // The item takes the new state first, since the whole value is rebuilt from every
            // item, not only from this one.
            item.IsChecked = checkBox.IsChecked;
            var row = Row;
            var property = row?.Property;
            // A read-only property keeps its value; only the item's state changes.
            if (property == null || property.IsReadOnly)
            {
                return;
            }

            var converter = GetConverter(property.PropertyType);
            // Example for an enum with Read = 1 and Execute = 4: checking both gives Read |
            // Execute, which is 5, and that is assigned to the row.
            var value = converter != null
                ? converter.Convert(property.PropertyType, _items)
                : EnumFlagItem.Combine(property.PropertyType, _items);
            row.Value = value;
        }

        private static IFlagedEditorValuesConverter GetConverter(Type propertyType)
        {
            // Resolved on every call. With no provider registered, or none for this type, the
            // result is null and the enum fallback is used.
            return CwPlatform.Resolve<IFlagedEditorValuesConverterProvider>()?.Provide(propertyType);
        }

        /// <summary>
        /// Флаг перечисления.
        /// </summary>
        private sealed class EnumFlagItem : ICheckableItem
        {
            private EnumFlagItem(string text, ulong bits, bool isChecked)
            {
                Text = text;
                Bits = bits;
                IsChecked = isChecked;
            }

            public string Text { get; }

            public bool? IsChecked { get; set; }

            public IEnumerable<ICheckableItem> CheckableChildren => Enumerable.Empty<ICheckableItem>();

            private ulong Bits { get; }

            /// <summary>
            /// Флажки ненулевых однобитовых членов перечисления; отмечены те, что входят в
            /// значение.
            /// </summary>
            public static IEnumerable<ICheckableItem> Create(PropertyDescriptor property, object value)
            {
                // A nullable enum property uses the enum type; any other non-enum type yields no
                // items.
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (!type.IsEnum)
                {
                    yield break;
                }

                // A null value, as from an empty nullable property, leaves every flag unchecked.
                var current = value == null ? 0UL : ToBits(value);
                var seen = new HashSet<ulong>();
                foreach (var member in Enum.GetValues(type))
                {
                    var bits = ToBits(member);
                    // Skips zero (such as None) and aliases whose value was already seen. Also
                    // skips members of more than one bit: bits & (bits - 1) clears the lowest bit,
                    // so ReadWrite = 3 gives 2 and is skipped, while Read = 1 gives 0 and stays.
                    if (bits == 0 || (bits & (bits - 1)) != 0 || !seen.Add(bits))
                    {
                        continue;
                    }

                    // Checked only when the flag's bit is set in the current value.
                    yield return new EnumFlagItem(GetText(property, member), bits, (current & bits) == bits);
                }
            }

            /// <summary>
            /// Значение перечисления из отмеченных флажков.
            /// </summary>
            public static object Combine(Type propertyType, IEnumerable<ICheckableItem> items)
            {
                var type = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
                // ORs the bits of checked flag items. An indeterminate (null) state counts as
                // unchecked, and items of other kinds are ignored. With none checked, the result
                // is the enum's zero value.
                var bits = items.OfType<EnumFlagItem>().Where(i => i.IsChecked == true).Aggregate(0UL, (sum, i) => sum | i.Bits);
                // For a nullable enum property the boxed enum value is returned.
                return Enum.ToObject(type, bits);
            }

            private static ulong ToBits(object value)
            {
                // unchecked keeps the sign-extended bits of a negative member: -1 becomes all ones
                // and is then skipped as more than one bit.
                return unchecked((ulong)Convert.ToInt64(value));
            }

            private static string GetText(PropertyDescriptor property, object member)
            {
                try
                {
                    // The property's own converter comes first, so display texts it defines for
                    // members are shown; any failure falls back to the member name.
                    var converter = property.Converter ?? TypeDescriptor.GetConverter(member.GetType());
                    return converter?.ConvertToString(member) ?? member.ToString();
                }
                catch (Exception)
                {
                    return member.ToString();
                }
            }
        }
    }
}
