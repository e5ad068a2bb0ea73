/*
 * Describes filter objects to the item framework as the type DataFieldFilter and keeps a list of
 * item properties that callers fill in. It creates no instances, has no editor, reports no type as
 * assignable, and hands out a new ExpandableObjectConverter on each read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Reflection;

namespace Prisarix.Data
{
    internal class DataFieldFilterItemType : ItemType
    {
        public DataFieldFilterItemType()
        {
            this.Name = "PropertyFilterItemType";
        }

        private readonly List<IItemProperty> _itemPropertes = new List<IItemProperty>();

        public override List<IItemProperty> ItemPropertes
        {
            get { return _itemPropertes; }
        }

        public override object CreateInstance()
        {
            return null;
        }

        public override object Editor
        {
            get { return null; }
            set { }

        }

        public override bool IsTypeAssignableFrom(Type type)
        {
            return false;
        }

        public override Type Type
        {
            get { return typeof(DataFieldFilter); }

        }

        public override TypeConverter TypeConverter
        {
            get { return new ExpandableObjectConverter(); }
            set { }
        }
    }
}
