using System;
using Prisarix.Reflection;

namespace Prisarix.Data;

/// <summary>
/// A data field of the database object behind an extra equipment entry, shown read-only beside the
/// entry's quantity.
/// </summary>
internal sealed class SpecExtraEquipObjectDataFieldItemProperty : ItemProperty
{
    private readonly IDataField _dataField;

    public SpecExtraEquipObjectDataFieldItemProperty(IDataField dataField)
    {
        Guard.ThrowIf.Argument.IsNull(dataField, nameof(dataField));
        _dataField = dataField;
        Name = dataField.Name;
        Text = dataField.Text;
        Category = dataField.Category;
        IsReadOnly = true;
    }

    public override Type PropertyType => _dataField.PropertyType;

    public override Type GetPropertyType() => _dataField.GetPropertyType();

    /// <summary>
    /// The field's value on the database object of the entry (null for another owner).
    /// </summary>
    public override object GetValue(IItemObject owner) =>
        owner is SpecExtraEquipObjectItem item && item.DataObject is IItemObject dataObject
            ? _dataField.GetValue(dataObject)
            : null;

    public override void SetValue(IItemObject owner, object value)
    {
        // read-only: the database object is not changed from the extra equipment list
    }

    public override object GetPropertyValue(object obj) =>
        obj is SpecExtraEquipObjectItem item && item.DataObject is IItemObject dataObject
            ? _dataField.GetValue(dataObject)
            : null;

    public override void SetPropertyValue(object obj, object value)
    {
        // read-only, as SetValue
    }
}
