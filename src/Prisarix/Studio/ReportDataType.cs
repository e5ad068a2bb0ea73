/*
 * Builds the child list of a report data type from its public, readable instance properties that
 * carry a ColumnInfo attribute. Each such property becomes a ReportDataField whose text is the
 * localized column text or the property name, and whose order starts as the attribute's column
 * number. The fields are then sorted by that number and renumbered from zero before being added as
 * children, replacing any earlier children.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio
{
    public class ReportDataType : ItemComposite
    {
        public Type DataType { get; set; }

        internal void UpdateFields()
        {
            Children.Clear();
            List<ReportDataField> list = new List<ReportDataField>();

            foreach (PropertyInfo property in DataType.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!property.CanRead)
                    continue;

                object[] attributes = property.GetCustomAttributes(typeof(ColumnInfo), true);

                if (attributes.Length > 0)
                {
                    // Only the first ColumnInfo attribute returned is used if more than one
                    // applies.
                    ColumnInfo column = (ColumnInfo) attributes[0];
                    ReportDataField field = new ReportDataField();
                    field.Property = property;
                    field.Order = column.ColumnNumber;

                    string text = string.Empty;

                    if (column.Text != null)
                    {
                        text = LocalizationManager.Localize(column.Text);
                    }

                    field.Text = text;

                    // Falls back to the property name when the attribute has no text or its
                    // localization gives an empty string.
                    if (string.IsNullOrEmpty(field.Text))
                    {
                        field.Text = property.Name;
                    }

                    list.Add(field);
                }
            }

            // Sorts ascending by column number; equal numbers compare as zero.
            CollectionUtills.InsertionSort(list, (ReportDataField f1, ReportDataField f2)=> {return f1.Order < f2.Order ? -1 : (f1.Order > f2.Order ? 1 : 0);});

            int i = 0;

            foreach (ReportDataField field in list)
            {
                // Replaces column numbers with their sorted positions, so numbers 5, 2 and 9
                // become orders 1, 0 and 2.
                field.Order = i;
                Children.Add(field);
                ++i;
            }
        }
    }
}
