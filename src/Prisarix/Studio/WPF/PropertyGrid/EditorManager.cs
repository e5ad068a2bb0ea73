using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Prisarix.Kit.PropertyPage;

namespace Prisarix.Studio.WPF.PropertyGrid
{
    /// <summary>
    /// Makes the editors of the property grid rows. An editor is found in this order: the WPF
    /// editor the property names (an <see cref="EditorAttribute"/> with base
    /// <see cref="FrameworkElement"/>), the editor registered for the property type
    /// (<see cref="TypedEditorManager"/>), a text of a read-only value, a choice of the standard
    /// values, a field with a button for a modal editor, and a text field. Every editor works on
    /// the row: its data context is the row and it edits <see cref="PropertyViewModel.Value"/>.
    /// </summary>
    public sealed class EditorManager
    {
        private readonly List<FrameworkElement> _editors = new List<FrameworkElement>();

        /// <summary>
        /// Makes the editor of <paramref name="property"/> for <paramref name="viewModel"/>.
        /// </summary>
        /// <param name="useCacheEditor">Whether an editor made before for a property of the same
        /// type may be taken again (only the registered editors of types are kept for that).</param>
        public FrameworkElement CreateEditor(PropertyDescriptor property, PropertyViewModel viewModel, bool useCacheEditor)
        {
            if (property == null || viewModel == null)
            {
                return null;
            }

            var editor = property.GetEditor(typeof(FrameworkElement)) as FrameworkElement
                         ?? TypedEditorManager.GetEditorByType(property.PropertyType)
                         ?? CreateDefaultEditor(property, viewModel);
            editor.DataContext = viewModel;
            _editors.Add(editor);
            return editor;
        }

        /// <summary>
        /// Lets go of the editors made so far.
        /// </summary>
        public void Clean()
        {
            foreach (var editor in _editors)
            {
                editor.DataContext = null;
            }

            _editors.Clear();
        }

        private static FrameworkElement CreateDefaultEditor(PropertyDescriptor property, PropertyViewModel viewModel)
        {
            if (property.IsReadOnly)
            {
                var text = new TextBlock { VerticalAlignment = VerticalAlignment.Center, TextTrimming = TextTrimming.CharacterEllipsis };
                text.SetBinding(TextBlock.TextProperty, new Binding(nameof(PropertyViewModel.Value)) { Mode = BindingMode.OneWay });
                return text;
            }

            var converter = property.Converter ?? TypeDescriptor.GetConverter(property.PropertyType);
            var context = viewModel.GetDescriptorContext();
            var uiEditor = property.GetEditor(typeof(UITypeEditor));
            if (uiEditor is IModalEditor || (uiEditor is UITypeEditor typeEditor && SafeEditStyle(typeEditor, context) == UITypeEditorEditStyle.Modal))
            {
                return CreateModalEditor(property, viewModel, uiEditor);
            }

            if (converter != null && SafeStandardValuesSupported(converter, context))
            {
                return CreateChoice(converter, context);
            }

            var textBox = new TextBox { VerticalContentAlignment = VerticalAlignment.Center };
            textBox.SetBinding(TextBox.TextProperty, new Binding(nameof(PropertyViewModel.Value)) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.LostFocus });
            return textBox;
        }

        /// <summary>
        /// A list of the standard values as texts; editable unless the values are the only ones allowed.
        /// </summary>
        private static FrameworkElement CreateChoice(TypeConverter converter, ITypeDescriptorContext context)
        {
            var values = new List<string>();
            foreach (var value in SafeStandardValues(converter, context))
            {
                string text;
                try
                {
                    text = converter.ConvertToString(context, value);
                }
                catch (Exception)
                {
                    text = value?.ToString();
                }

                values.Add(text ?? string.Empty);
            }

            var comboBox = new ComboBox { ItemsSource = values, IsEditable = !SafeStandardValuesExclusive(converter, context) };
            var binding = new Binding(nameof(PropertyViewModel.Value)) { Mode = BindingMode.TwoWay };
            if (comboBox.IsEditable)
            {
                comboBox.SetBinding(ComboBox.TextProperty, binding);
            }
            else
            {
                comboBox.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, binding);
            }

            return comboBox;
        }

        /// <summary>
        /// The value as text with a button that opens the modal editor; the edited value is given
        /// back to the row.
        /// </summary>
        private static FrameworkElement CreateModalEditor(PropertyDescriptor property, PropertyViewModel viewModel, object uiEditor)
        {
            var panel = new DockPanel { LastChildFill = true };
            var button = new Button { Content = "…", Width = 22, Padding = new Thickness(0) };
            DockPanel.SetDock(button, Dock.Right);
            var text = new TextBlock { VerticalAlignment = VerticalAlignment.Center, TextTrimming = TextTrimming.CharacterEllipsis, Margin = new Thickness(2, 0, 2, 0) };
            text.SetBinding(TextBlock.TextProperty, new Binding(nameof(PropertyViewModel.Value)) { Mode = BindingMode.OneWay });
            button.Click += (sender, e) =>
            {
                var current = viewModel.NotConvertedValue;
                object result;
                if (uiEditor is IModalEditor modalEditor)
                {
                    result = modalEditor.EditValue(viewModel.CustomTypeDescriptor, property, current);
                }
                else
                {
                    result = ((UITypeEditor)uiEditor).EditValue(viewModel.GetDescriptorContext(), null, current);
                }

                if (!Equals(result, current))
                {
                    viewModel.Value = result;
                }
            };
            panel.Children.Add(button);
            panel.Children.Add(text);
            return panel;
        }

        private static UITypeEditorEditStyle SafeEditStyle(UITypeEditor editor, ITypeDescriptorContext context)
        {
            try
            {
                return editor.GetEditStyle(context);
            }
            catch (Exception)
            {
                return editor.GetEditStyle();
            }
        }

        private static bool SafeStandardValuesSupported(TypeConverter converter, ITypeDescriptorContext context)
        {
            try
            {
                return converter.GetStandardValuesSupported(context);
            }
            catch (Exception)
            {
                return converter.GetStandardValuesSupported();
            }
        }

        private static bool SafeStandardValuesExclusive(TypeConverter converter, ITypeDescriptorContext context)
        {
            try
            {
                return converter.GetStandardValuesExclusive(context);
            }
            catch (Exception)
            {
                return converter.GetStandardValuesExclusive();
            }
        }

        private static IEnumerable SafeStandardValues(TypeConverter converter, ITypeDescriptorContext context)
        {
            try
            {
                return converter.GetStandardValues(context) ?? (IEnumerable)Enumerable.Empty<object>();
            }
            catch (Exception)
            {
                return converter.GetStandardValues() ?? (IEnumerable)Enumerable.Empty<object>();
            }
        }
    }
}
