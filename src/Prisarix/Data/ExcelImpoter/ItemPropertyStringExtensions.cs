/*
 * Converts item property values to and from the text used in spreadsheet cells. Reading turns each
 * element of a list into text followed by ';'. A DataObject becomes its invariant Id, enums go
 * through EnumManager, booleans through BoolConverter, and everything else through Converter.
 * Writing reverses this and resolves ids against the data source of the object being written.
 * Failures are swallowed: reading yields an empty string and writing returns false.
 */
namespace Prisarix.Data.ExcelImpoter
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using Prisarix.Design;
    using Prisarix.Reflection;
    using Prisarix.Studio.Tree;
    using Prisarix.Studio.Utils;

    public static class ItemPropertyStringExtensions
    {
        public static string GetStringValue(this IItemProperty dataField, IItemObject owner)
        {
            var value = dataField.GetValue(owner);
            return dataField.ConvertToStringValue(value);
        }

        public static string GetStringValue(this IItemProperty dataField, IItem owner)
        {
            var value = dataField.GetPropertyValue(owner);
            return dataField.ConvertToStringValue(value);
        }

        public static string ConvertToStringValue(this IItemProperty dataField, object? value)
        {
            try
            {
                if (value == null)
                    return string.Empty;
                if (typeof(IList).IsAssignableFrom(dataField.PropertyType))
                {
                    // Each element is converted by its runtime type, not the property type, and
                    // each one is followed by ';'. Two elements with texts a and b give "a;b;".
                    return (value as IList)!.Cast<object>().Aggregate(string.Empty, (current, curVal) => current + (ConvertToStringValueSingleValue(curVal.GetType(), curVal) + ";"));
                }

                return ConvertToStringValueSingleValue(dataField.PropertyType, value);
            }
            catch (Exception)
            {
                //ignored
            }

            return string.Empty;
        }

        private static string ConvertToStringValueSingleValue(Type type, object? value)
        {
            // Only actual DataObject instances yield an Id; other values of these types fall
            // through to the checks below.
            if (typeof(IDbIdProvider).IsAssignableFrom(type) || typeof(IDataObject).IsAssignableFrom(type))
            {
                if (value is DataObject dataObject)
                {
                    return dataObject.Id.ToString(CultureInfo.InvariantCulture);
                }
            }

            if (type.IsEnum)
            {
                return EnumManager.GetStringValue(type, Enum.ToObject(type, value!));
            }

            if (type == typeof(bool))
            {
                return new BoolConverter().ConvertToString(value);
            }

            return Converter.ToString(value);
        }

        /// <summary>
        /// Split drops empty entries, so "a;b;" yields two items and an empty cell yields an empty
        /// list, which still replaces the property's value.
        /// </summary>
        public static bool SetStringValue(this IItemProperty dataField, IItemObject obj, string value)
        {
            try
            {
                if (typeof(IList).IsAssignableFrom(dataField.PropertyType))
                {
                    var listType = dataField.PropertyType.GetGenericArguments().FirstOrDefault();
                    // For element types implementing IDbIdProvider, a List<IDataObject> is built.
                    // Otherwise the property type itself is instantiated, which needs a
                    // parameterless constructor.
                    object listValue = typeof(IDbIdProvider).IsAssignableFrom(listType) ? new List<IDataObject>() : Activator.CreateInstance(dataField.PropertyType)!;
                    var list = listValue as IList;
                    foreach (var val in value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        // The written object is passed along so that ids can be resolved against
                        // its data source.
                        list!.Add(ConvertFromString(listType!, val, obj as IDataObject));
                    }

                    dataField.SetValue(obj, listValue);
                    return true;
                }

                dataField.SetValue(obj, ConvertFromString(dataField.PropertyType, value, obj as IDataObject));
                return true;

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// This overload has no list handling; the whole text is converted as one value of the
        /// property type.
        /// </summary>
        public static bool SetStringValue(this IItemProperty dataField, object obj, string value)
        {
            try
            {
                dataField.SetPropertyValue(obj, ConvertFromString(dataField.PropertyType, value, obj as IDataObject));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// For id types, a non-integer text or a missing typed source leaves val null, so the
        /// property is set to null and the setter still returns true.
        /// </summary>
        private static object? ConvertFromString(Type type, string value, IDataObject? dataObject)
        {
            object? val = null;
            if (type.IsEnum)
            {
                val = EnumManager.GetValueForString(type, value);
            }
            else if (type == typeof(bool))
            {
                val = new BoolConverter().ConvertFromString(value);
            }
            else if (typeof(IDbIdProvider).IsAssignableFrom(type))
            {

                // If dataObject is null or is not an IDataSourceProvider, this line throws and the
                // calling setter returns false.
                var typedSource = ((IDataSourceProvider)dataObject!).DataSource.DataTypedSources[type];
                if (typedSource != null && int.TryParse(value, out var id))
                {
                    val = typedSource.GetDataObject(id);
                }
            }
            else
            {
                val = Converter.ToObject(value, type);
            }

            return val;
        }
    }
}
