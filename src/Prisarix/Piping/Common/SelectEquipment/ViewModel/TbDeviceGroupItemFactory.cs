/*
 * Creates the tree item for a device group by looking up the exact runtime type of the group's
 * first device in a map. The map is static and is built from all types in the app domain that are
 * marked with DeviceGroupItemAttribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ComponentAttribute = Prisarix.Utils.ComponentAttribute;
using Prisarix.Extensions;
using System.Reflection;


namespace Prisarix.Piping.Common.SelectEquipment.ViewModel
{
    [Component]
    class TbDeviceGroupItemFactory : ITbDeviceGroupItemFactory
    {
        static readonly Dictionary<Type, Type> ItemTypes = new Dictionary<Type, Type>();

        public TbDeviceGroupItemBase CreateGroupItem(DeviceGroup deviceGroup)
        {
            Guard.ThrowIf.Argument.IsNull(deviceGroup, "deviceGroup");

            // An empty map triggers loading, so if no marked types exist, the scan repeats on
            // every call.
            if (ItemTypes.Count == 0)
                LoadTypes();

            Type itemType;

            // The lookup uses the exact type, so a subclass of a mapped type is not found and null
            // is returned.
            if (!ItemTypes.TryGetValue(deviceGroup.FirstDeviceNode.GetType(), out itemType))
                return null;

            Guard.ThrowIf.Variable.IsNull(itemType, "itemType");

            ConstructorInfo constructorInfo = itemType.GetConstructor(new []{typeof(DeviceGroup)});

            // An item type without a public constructor taking a DeviceGroup falls back to the
            // base item.
            if (constructorInfo == null)
                return new TbDeviceGroupItemBase(deviceGroup);

            return constructorInfo.Invoke(new object[] { deviceGroup }) as TbDeviceGroupItemBase;

        }

        private static void LoadTypes()
        {
           var allTypesAttributes = AppDomain.CurrentDomain.GetAttributesByTypes<DeviceGroupItemAttribute>();

           foreach (var pair in allTypesAttributes)
               ItemTypes[pair.Key] = pair.Value.ItemType;
        }
    }
}
