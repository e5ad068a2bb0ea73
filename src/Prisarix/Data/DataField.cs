/*
 * Maps one column of a data object's DataRow to an item property. The column is the field's Name,
 * and the owning DataType is its parent node. Writing turns null into DBNull, replaces a data
 * object with its Id, applies the optional converter's ConvertBack, stores the value in the row
 * and then accepts changes on the object's typed source. Reading reverses this: DBNull becomes an
 * empty string for string columns and null for others, and the converter's Convert runs last. The
 * overridden descriptive properties only add display attributes to the base ones.
 */
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Data;

namespace Prisarix.Data
{
    class DataField : ItemProperty, IDataField
    {
        public DataType DataType { get { return Parent as DataType; } }

        IDataType IDataField.DataType { get { return Parent as IDataType; } }

        protected virtual void BaseSetValue(IItemObject owner, object value)
        {
            // Writes to a read-only field are ignored silently.
            if (IsReadOnly)
                return;
            if (value == null)
                value = DBNull.Value;
            else
            {
                // A reference to another data object is stored as its Id. For example, assigning
                // an object whose Id is 7 writes 7 to the column.
                var ido = value as IDataObject;
                if (ido != null)
                    value = ido.Id;
            }
            if (SerializationConverter != null)
                value = SerializationConverter.ConvertBack(value);

            // Any failure while storing the value is swallowed, and the row keeps its previous
            // value.
            try
            {
                (owner as DataObject).DataRow[Name] = value;
            }
            catch (Exception)
            {
            }
        }

        public override void SetValue(IItemObject owner, object value)
        {
            BaseSetValue(owner, value);
            (owner as IDataObject)?.DataTypedSource.AcceptChanges();
        }

        public override object GetValue(IItemObject owner)
        {
            DataRow outObject = (owner as DataObject).DataRow;
            Guard.ThrowIf.Variable.IsNull(outObject, "dataRow");

            object outValue;
            try
            {
                outValue = outObject[Name];
            }
            catch (Exception ex)
            {
                // The column name is added to the message so that a missing or bad column can be
                // identified.
                throw new DataException("Name is " + Name, ex);
            }


            DataTable dataTable = outObject.Table;
            Guard.ThrowIf.Variable.IsNull(dataTable, nameof(dataTable));
            DataColumnCollection dataTableColumns = dataTable.Columns;
            Guard.ThrowIf.Variable.IsNull(dataTableColumns, nameof(dataTableColumns));
            DataColumn dataTableColumn = dataTableColumns[Name];
            Guard.ThrowIf.Variable.IsNull(dataTableColumn, nameof(dataTableColumn));

            // For a string column, DBNull becomes "" and never reaches the next check. For other
            // column types, DBNull becomes null.
            if (dataTableColumn.DataType == typeof(string) && (outValue == DBNull.Value))
                outValue = string.Empty;
            if (outValue == DBNull.Value)
                outValue = null;

            if (SerializationConverter != null)
                return SerializationConverter.Convert(outValue);
            return outValue;
        }

        /// <summary>
        /// Optional. When set, it converts stored values on read and converts them back on write.
        /// </summary>
        public SerializationConverter SerializationConverter { get; set; }

        protected override IItem CreateItem()
        {
            return new DataField();
        }

        public override string ToString()
        {
            return Text;
        }

        [Reflection.PropertyAttribute(Text = PlatformLocalizationDictionary.Имя)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        [Reflection.PropertyAttribute(Text = PlatformLocalizationDictionary.Заголовок)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        [Reflection.PropertyAttribute(Text = PlatformLocalizationDictionary.Категория)]
        public override string Category
        {
            get
            {
                return base.Category;
            }
            set
            {
                base.Category = value;
            }
        }

        [Reflection.PropertyAttribute(Text = PlatformLocalizationDictionary.Описание)]
        public override string Description
        {
            get
            {
                return base.Description;
            }
            set
            {
                base.Description = value;
            }
        }
    }
}
