/*
 * Base for UITypeEditor-based id editors, holding the selector lookup, object type resolution and
 * id-preserving load. These follow the same rules as the DbIdEditor helpers but unwrap objects
 * through EditorHelper.GetObject.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data.Forms;
using Prisarix.Kit;
using Prisarix.Reflection;

namespace Prisarix.Data.UI;

public abstract class DbIdEditorBase : UITypeEditor, INotEditableForGroup
{
    /// <summary>
    /// For a property named ParentId, looks for a public method ParentIdDataObjectSelector on the
    /// owner, or on the first element when the owner is a list. It returns null when there is no
    /// such method. Otherwise it returns a delegate that invokes the method with no arguments on
    /// each call and yields null for any non-IDataObject result.
    /// </summary>
    protected DataObjectSelector? GetSelector(ICustomTypeDescriptor? typeDescriptor, PropertyDescriptor propertyDescriptor)
    {
        var obj = typeDescriptor.GetPropertyOwner(propertyDescriptor);
        var objectList = obj as IList;
        var strMethod = propertyDescriptor.Name + "DataObjectSelector";
        object? inst = EditorHelper.GetObject(obj);
        if(objectList != null)
            inst = EditorHelper.GetObject(objectList[0]);
        var selector = inst.GetType().GetMethod(strMethod);
        if (selector is null)
            return null;
        return () =>
                {
                    return selector.Invoke(inst, Array.Empty<object?>()) is not IDataObject res ? null : res;
                };
    }

    /// <summary>
    /// Virtual so subclasses can change how the type is found. A FooType property on the owner
    /// wins, and a mismatch across selected items returns null so callers abandon the edit.
    /// Otherwise the wrapped object's runtime type is used.
    /// </summary>
    protected virtual Type? GetObjectType(object? obj, IList? list, PropertyDescriptor propertyDescriptor)
    {
        Type? type = null;
        var property = propertyDescriptor.Name + "Type";
        var inst = EditorHelper.GetObject(obj);
        if(list != null)
            inst = EditorHelper.GetObject(list[0]);
        var prop = inst.GetType().GetProperty(property);
        
        if (prop != null)
        {
            type = prop.GetValue(inst, null) as Type;
            if(list != null)
                for (var i = 1; i < list.Count; i++)
                {
                    if(list[i] is not ObjectTypeDescriptor itemObjectList)
                        continue;
                    if(type != (Type?)prop.GetValue(itemObjectList.ItemObject.Object, null))
                        return null;
                }
            return type;
        }

        if(obj is ICustomTypeDescriptor typeDescriptor)
            obj = typeDescriptor.GetPropertyOwner(propertyDescriptor);
        if (obj is IItemObject itemObject)
        {
            obj = itemObject.Object;
            type = obj!.GetType();
        }
        if (list != null)
            type = ((ObjectTypeDescriptor)list[0]).ItemObject.Object!.GetType();
        return type;
    }

    /// <summary>
    /// Loads the data object's fields into obj and then puts back its previous DbId; objects that
    /// are not IDbIdProvider are loaded with nothing restored.
    /// </summary>
    protected void LoadObject(object obj, IDataObject dataObj)
    {
        var dbObject = obj as IDbIdProvider;
        var id = -1;
        if (dbObject is not null)
            id = dbObject.DbId;
        dataObj!.LoadObject(obj, false);
        if (dbObject is not null)
            dbObject.DbId = id;
    }
}
