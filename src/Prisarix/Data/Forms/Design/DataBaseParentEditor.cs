/*
 * Lets the user pick a parent data object for a property shown in a property grid, through either
 * the IModalEditor overload or the UITypeEditor overload of EditValue. Both overloads work out
 * which object owns the edited property, including the first element of a multi-selection list,
 * and then call GetDataObject with the property name. GetDataObject finds the parent field on the
 * object's data type and opens the data source's selection dialog. When the field has a
 * CompatibleObjectFilterAttribute, the dialog is filtered by that attribute and new instances are
 * initialised through it. A null dialog result or any logged exception leaves the original value
 * in place.
 */
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.Kit;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Utils;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;

namespace Prisarix.Data.Forms.Design;

/// <summary>Предназначен для выбора родительских объектов для данных объектов</summary>
public sealed class DataBaseParentEditor : UITypeEditor, IModalEditor
{
  public object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor,
    object value)
  {
    try
    {
      // A missing or read-only property is never edited, so the incoming value is returned
      // unchanged.
      if (propertyDescriptor == null || propertyDescriptor.IsReadOnly)
        return value;

      object objectInEdit = customTypeDescriptor.GetPropertyOwner(propertyDescriptor);

      // With a multi-selection the first element stands for all of them; its own descriptor is
      // asked for the owner, falling back to the element itself.
      if (objectInEdit is IList { Count: > 0 } list)
        objectInEdit = (list[0] as ICustomTypeDescriptor)?.GetPropertyOwner(propertyDescriptor) ?? list[0];

      // When the current value carries a DbId, that id is passed on to the dialog; otherwise
      // GetDataObject uses its default of -1.
      var obj = EditorHelper.GetObject(value) as IDbIdProvider;

      var propertyOwner = objectInEdit;
      var parentKeyName = propertyDescriptor.Name;

      var result = obj is not null ? GetDataObject(parentKeyName, propertyOwner, obj.DbId) : GetDataObject(parentKeyName, propertyOwner);

      if (result is null)
        return value;

      value = result;
      return value;
    }
    catch (System.Exception e)
    {
      // Guard failures inside GetDataObject land here too, so every error ends with the old value
      // being returned.
      e.Log();
    }

    return value;
  }

  [JetBrains.Annotations.PublicAPI]
  public static IDataObject? GetDataObject(string name, object obj, int curDbId = -1)
  {
    // Each Guard.ThrowIf call throws on null, so any gap in the chain from object to data type,
    // parent field, data source and reference type aborts the selection; both EditValue overloads
    // catch and log it.
    Guard.ThrowIf.Argument.IsNull(obj);
    Guard.ThrowIf.Argument.IsNull(name);

    var dataObject = obj as IDataObject;
    Guard.ThrowIf.Variable.IsNull(dataObject);

    IDataType? dataType = dataObject.DataType;
    Guard.ThrowIf.Variable.IsNull(dataType);

    var dataFieldsParent = dataType.DataFieldsParent;
    Guard.ThrowIf.Variable.IsNull(dataFieldsParent);

    var parentFiend = dataFieldsParent[name];
    Guard.ThrowIf.Variable.IsNull(parentFiend);

    var attributes = parentFiend.GetCustomAttributes<CompatibleObjectFilterAttribute>(false);
    Guard.ThrowIf.Variable.IsNull(attributes);

    var dataSource = dataObject.DataSource;
    Guard.ThrowIf.Variable.IsNull(dataSource);

    var parentReferenceType = parentFiend.ReferenceType?.Type;
    Guard.ThrowIf.Variable.IsNull(parentReferenceType);

    // Without a filter attribute the plain selection dialog is shown for the referenced type.
    if (attributes.IsEmpty())
      return dataSource.UserSelect(parentReferenceType, curDbId);

    // Only the first CompatibleObjectFilterAttribute is used; any further ones are ignored.
    var attribute = attributes[0];
    Guard.ThrowIf.Variable.IsNull(attribute);

    // Both lambdas capture the edited object, so the attribute judges candidates against it and
    // fills in newly created parents from it.
    return dataSource.UserSelect(
      parentReferenceType,
      null,
      filtredObj => attribute.IsCompatibleInstance(dataObject.Object, filtredObj),
      TreeState.ExpandedAll,
      newObj => attribute.InitializeNewInstance(dataObject.Object, newObj),
      curDbId);
  }

  /// <returns>новое значение свойства.</returns>
  public override object? EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
  {
    try
    {
      Guard.ThrowIf.Variable.IsNull(context);

      if (context.PropertyDescriptor == null || context.PropertyDescriptor.IsReadOnly)
        return value;

      var objectInEdit = context.Instance;

      // A descriptor wrapper is first unwrapped to the real owner of the property.
      if (objectInEdit is ICustomTypeDescriptor customTypeDescriptor)
        objectInEdit = customTypeDescriptor.GetPropertyOwner(context.PropertyDescriptor);

      if (objectInEdit is IList { Count: > 0 } list)
        objectInEdit = ((ICustomTypeDescriptor)list[0]).GetPropertyOwner(context.PropertyDescriptor);

      var propertyOwner = objectInEdit;
      var parentKeyName = context.PropertyDescriptor.Name;

      var result = GetDataObject(parentKeyName, propertyOwner);

      if (result is null)
        return base.EditValue(context, provider, value);

      value = result;
      return value;
    }
    catch (System.Exception e)
    {
      e.Log();
    }

    return base.EditValue(context, provider, value);
  }

  /// <returns>стиль редактора.</returns>
  public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.Modal;
}
