/*
 * Modal editor for a collection of ids that preselects the shared id when all entries are equal
 * and -1 otherwise. When the picker returns a new int, it returns a fresh list with that id
 * repeated once per entry; otherwise it returns the original collection.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Reflection;
using System.Linq;

namespace Prisarix.Data.UI;

public class DbIdListEditorModal : DbIdEditorModal
{
    public override object? EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object? value)
    {
        var collection = value as CollectionTypeDescriptor;
        if (collection is null)
            return value;
        var list = collection.Collection;
        if (list is null)
            return collection;
        var equals = true;
        foreach (var item in list)
        {
            if(!Equals(item, list[0]))
                equals = false;
        }

        var preValue = !equals || list.Count==0 ? -1 : list[0];
        var postValue = base.EditValue(customTypeDescriptor, propertyDescriptor, preValue);
        // Reference comparison: the base returns preValue itself when cancelled, while a new pick
        // arrives as a newly boxed int.
        if(postValue == preValue)
            return collection;
        var newValue = -1;
        if (postValue is int)
        {
            newValue = (int)postValue!;
        }
        // A -1 or non-int result leaves the collection unchanged.
        if(newValue == -1)
            return collection;
        var updatedCollection = new List<int>();
        foreach(var item in list)
            updatedCollection.Add(newValue);
        // Three entries with pick 9 give [9, 9, 9], returned as a List<int> rather than the
        // descriptor.
        return updatedCollection;
    }
}
