/*
 * Property attribute, once per property, carrying one value given to its constructor and read back
 * through DefValue, which cannot change afterwards.
 */
using System;

namespace Prisarix.ObjectLib.ESN.LumRoomData
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    class LightingCopySetValueAttribute : Attribute
    {
        public LightingCopySetValueAttribute(object defValue)
        {
            DefValue = defValue;
        }

        public object DefValue { get; private set; }
    }
}
