/*
 * Attribute naming the group item type that the factory creates for the type it marks.
 */
using System;

namespace Prisarix.Piping.Common.SelectEquipment.ViewModel
{
    public class DeviceGroupItemAttribute: Attribute
    {
        public DeviceGroupItemAttribute(Type itemType)
        {
            ItemType = itemType;
        }
        public Type ItemType { get; }
    }
}
