/*
 * Describes the equipment item to the property system. Its property list holds the count first,
 * then one property for each data field of the data object's type, in that order. It creates no
 * instances, has no editor and reports no assignable types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Reflection;

namespace Prisarix.Data;

internal class SpecExtraEquipObjectItemType : ItemType
{
    public override List<IItemProperty> ItemPropertes { get; } = new List<IItemProperty>();

    public SpecExtraEquipObjectItemType(SpecExtraEquipObjectItem specExtraEquipObjectItem)
    {
        Name = "SpecExtraEquipObjectItemType";
        ItemPropertes.Add(new SpecExtraEquipObjectCountItemProperty(specExtraEquipObjectItem));
        // The data object must also implement IExportable, otherwise this cast throws.
        foreach (IDataField dataField in ((IExportable)specExtraEquipObjectItem.DataObject).DataType.DataFields)
        {
            ItemPropertes.Add(new SpecExtraEquipObjectDataFieldItemProperty(dataField));
        }
    }

    public override object CreateInstance()
    {
        return null;
    }

    public override object Editor
    {
        get => null;
        set { }
    }

    public override bool IsTypeAssignableFrom(Type type)
    {
        return false;
    }

    public override Type Type => typeof(SpecExtraEquipObjectItem);

    public override TypeConverter TypeConverter
    {
        // A new expandable converter is returned on each read, and assignments are ignored.
        get => new ExpandableObjectConverter();
        set { }
    }
}
