/*
 * Shows a color editor in each cell of a bound DataGrid column and writes picked or pasted colors
 * back to the row item. The picker is bound to the column's Binding for display. User changes, and
 * clipboard strings of nine characters, are written directly through reflection on the property
 * named by the binding path. The colour is converted with CwColorConverter before it is stored.
 * The pasted string's first character is skipped and the remaining eight are read as four hex
 * pairs in alpha, red, green, blue order.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Data;
using Prisarix.Common.Guard;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;
using Prisarix.Xceed.Wpf.Toolkit.ColorPicker.Implementation;
using ColorEditor = Prisarix.Xceed.Wpf.Toolkit.ColorPicker.Implementation.ColorEditor;

namespace Prisarix.Studio.WPF.DataGridObjects
{
    internal sealed class DataGridColorButtonColumn: DataGridBoundColumn
    {
        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        public DataTemplate CbTemplate { get; set; }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var cp = new ColorEditor();
            BindingOperations.SetBinding(cp, ColorPicker.SelectedColorProperty, Binding);
            cp.DisplayColorAndName = true;
            // Writes only while the popup is open, so SelectedColor changes raised while it is
            // closed, such as those pushed in by the binding, are not written back.
            cp.SelectedColorChanged += (sender, e) =>
            {
                if (cp.IsOpen)
                {
                    SetValueToItem(dataItem, cp.SelectedColor);
                }
            };
            return cp;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return GenerateElement(cell, dataItem);
        }

        /// <summary>
        /// Sums each hex digit times its positional power of 16, case-insensitively. Example: "1F"
        /// gives 16*1 + 15 = 31, and "FF" gives 255. Callers pass two characters, which keeps the
        /// sum within a byte.
        /// </summary>
        private byte GetValFromHex(string hexStr)
        {
            var dict = new List<char>() { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };
            byte result = 0;
            var j = hexStr.Length - 1;
            foreach (var it in hexStr)
            {
                result += (byte)(Math.Pow(16, j) * dict.IndexOf(char.ToUpperInvariant(it)));
                j--;
            }
            return result;
        }
        public override void OnPastingCellClipboardContent(object item, object cellContent)
        {
            var rgb = new byte[4];
            var currStr = cellContent as string;
            // Any content that is not a string of exactly nine characters is ignored without
            // feedback.
            if (currStr == null || currStr.Length != 9)
            {
                return;
            }
            rgb[0] = GetValFromHex(currStr.Substring(1, 2));
            rgb[1] = GetValFromHex(currStr.Substring(3, 2));
            rgb[2] = GetValFromHex(currStr.Substring(5, 2));
            rgb[3] = GetValFromHex(currStr.Substring(7, 2));
            // Example: "#80FF0000" gives alpha 128, red 255, green 0, blue 0.
            var val = Color.FromArgb(rgb[0], rgb[1], rgb[2], rgb[3]);
            SetValueToItem(item, val);
            // Reports the unchanged binding as changed so the column refreshes its cells after the
            // direct write.
            OnBindingChanged(Binding, Binding);
        }

        /// <summary>
        /// Looks up a property named by the whole binding path on the item's runtime type. A dotted
        /// path or a missing property makes the guard throw. val must be a Color.
        /// </summary>
        private void SetValueToItem(object item, object val)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            var propertyInfo = item.GetType().GetProperty(((System.Windows.Data.Binding)Binding).Path.Path);
            Guard.ThrowIf.Variable.IsNull(propertyInfo, nameof(propertyInfo));
            propertyInfo.SetValue(item, CwColorConverter.Convert((Color)val), null);
        }
    }
}
