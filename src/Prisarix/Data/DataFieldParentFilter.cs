/*
 * Wraps a field filter so that it tests a value reached through a parent field. The wrapped filter
 * supplies the value, converter, editor and property type. Text and Name get the parent field's
 * own as a prefix, so parent Text "Owner" and wrapped Text "City" give "Owner.City".
 */
using System;
using System.ComponentModel;
using Prisarix.Studio;
using Prisarix.Studio.Utils;

namespace Prisarix.Data
{
    internal sealed class DataFieldParentFilter:DataFieldFilter
    {
        #region Fields

        private readonly DataFieldFilter _fp;

        #endregion

        #region Constructors
        
        public DataFieldParentFilter(IDataFieldParent parentField, DataFieldFilter fp):base(parentField)
        {
            _fp = fp;
            Value = fp.Value;
            
        }
        #endregion


        public override string Text {
            get { return DataField.Text + "."+_fp.Text; }
            set { }
        }

        public override string Name
        {
            get { return DataField.Name + "." + _fp.Name; }
            set { }
        }


        internal override TypeConverter GetConverter()
        {
            return _fp.GetConverter();
        }

        public override object GetEditor()
        {
            return _fp.GetEditor();
        }

        public override Type GetPropertyType()
        {
            return _fp.GetPropertyType(); 
        }

        private IDataFieldParent DataFieldParent
        {
            get 
            {
                // Throws NullReferenceException when DataField is not an IDataFieldParent.
                return (DataField as IDataFieldParent)?? throw new NullReferenceException(); 
            }
        }

        public override object  GetDataFieldValue(IDataObject dataObj)
        {
            var parentObj = DataFieldParent.GetParentData(dataObj);
            // When the parent object is absent, null is returned and the wrapped filter is never
            // consulted.
            if (parentObj == null)
            {
                return null;
            }
            return _fp.GetDataFieldValue(parentObj);
        }

        internal override DataFieldFilter CreateCopy()
        {
            // The copy is built on the same wrapped filter instance, so its Value starts from the
            // wrapped filter's Value, not from this object's.
            return new DataFieldParentFilter(DataFieldParent,_fp);
        }
    }
}
