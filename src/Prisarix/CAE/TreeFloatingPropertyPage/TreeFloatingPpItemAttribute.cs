/*
 * Maps CAD object types to the item classes that display them. The attribute on an item class
 * lists the object types it handles. The constructor scans the given item types and fills a
 * dictionary from object type to item type. CreateItem then instantiates the matching item through
 * its IAcadObject-only constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.Acad;
using Prisarix.Extensions;

namespace Prisarix.CAE.TreeFloatingPropertyPage
{
    public class TreeFloatingPpItemAttribute : Attribute
    {
        public TreeFloatingPpItemAttribute(params Type[] types)
        {
            ObjectTypes = types;
        }

        public Type[] ObjectTypes { get; private set; }
    }

    public sealed class TreeFloatingPpItemConstructor
    {
        public readonly Dictionary<Type, Type> ItemTypeByObjectTypeDictionary = new Dictionary<Type, Type>();

        public TreeFloatingPpItemConstructor(IEnumerable<Type> itemTypes)
        {
            foreach (var itemType in itemTypes)
            {
                // Inherited attributes count. Only the first one found is used, and a null
                // ObjectTypes array adds nothing.
                if (itemType.GetCustomAttributes(typeof(TreeFloatingPpItemAttribute), true).FirstOrDefault() is TreeFloatingPpItemAttribute attribute && attribute.ObjectTypes != null)
                {
                    foreach (var objectType in attribute.ObjectTypes)
                    {
                        // Dictionary.Add throws if two item classes claim the same object type, so
                        // each object type may be registered once.
                        ItemTypeByObjectTypeDictionary.Add(objectType, itemType);
                    }
                }
            }
        }

        public TreeFloatingPpItem CreateItem(IAcadObject obj)
        {
            // The lookup uses the exact runtime type. A subclass of a registered type is not
            // found, and the indexer throws KeyNotFoundException. A matching type without a public
            // IAcadObject constructor yields null.
            var ctor = ItemTypeByObjectTypeDictionary[obj.GetType()].GetConstructor(new []{typeof(IAcadObject)});
            return ctor?.Invoke(new object[] {obj}) as TreeFloatingPpItem;
        }
    }
}
