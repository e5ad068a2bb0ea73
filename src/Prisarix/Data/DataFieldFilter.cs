/*
 * Holds a filter condition for one data field, with a tree item that shows the field's text and
 * name. It tests data objects against the stored Value and renders the condition as a filter
 * string. Copies carry the field and the current Value.
 */
using System;
using System.ComponentModel;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Data
{
    class DataFieldFilter : Item
    {
        protected readonly IDataField DataField;

        /// <summary>
        /// Used only by CreateCopy; the copy shares the field and takes the current Value.
        /// </summary>
        private DataFieldFilter(DataFieldFilter fp)
        {
            DataField = fp.DataField;
            Value = fp.Value;
        }

        public DataFieldFilter(IDataField dataField)
        {
            Guard.ThrowIf.Argument.IsNull(dataField, "dataField");
            DataField = dataField;
            // Only primitive fields supply a default, so other fields start with a null Value.
            Value = (DataField as IDataFieldPrimitive)?.DefaultValue;
        }

        public virtual object GetDataFieldValue(IDataObject dataObj)
        {
            return DataField.GetValue(dataObj);
        }

        public virtual object GetEditor()
        {
            return DataField.Editor;
        }

        public virtual Type GetPropertyType()
        {
            return DataField.GetPropertyType();
        }

        public object Value { get; set; }

        public override string Text
        {
            get => DataField.Text;
            // Ignores assignments, so the displayed text always follows the data field.
            set { }
        }

        public override string Name
        {
            get => DataField.Name;
            set { }
        }

        public string GetFilterString()
        {
            if (Value == null)
                return string.Empty;
            // For example, Text "Age" and Value 5 give "[Age]==5;".
            return $"[{Text}]=={Convert.ToString(Value)};";
        }

        internal virtual TypeConverter GetConverter()
        {
            return DataField.TypeConverter;
        }

        internal virtual DataFieldFilter CreateCopy()
        {
            return new DataFieldFilter(this);
        }

        public bool Check(IDataObject dataObj)
        {
            // A null object passes the filter.
            if (dataObj == null)
                return true;

            // Objects of another data type never match, whatever the Value.
            if (dataObj.DataType != DataField.DataType)
                return false;

            bool isValid = true;
            // A null Value is compared directly with the stored value below.
            if (Value != null && Value.GetType().IsEnum)
            {
                object val = GetDataFieldValue(dataObj);
                if (val != null)
                {
                    try
                    {
                        // Turns the stored underlying value into the enum type of Value so that
                        // Equals compares like with like; if the stored value cannot be converted,
                        // the catch makes the check fail.
                        object enumVal = Enum.ToObject(Value.GetType(), val);
                        isValid = Value.Equals(enumVal);
                    }
                    catch (Exception)
                    {
                        isValid = false;
                    }
                }
            }
            else
                isValid = object.Equals(Value, GetDataFieldValue(dataObj));
            return isValid;
        }
    }
}
