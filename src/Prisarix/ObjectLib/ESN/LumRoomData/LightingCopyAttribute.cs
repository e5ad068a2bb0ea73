/*
 * Marker attribute with no data, applicable once to a property.
 */
using System;

namespace Prisarix.ObjectLib.ESN.LumRoomData
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    class LightingCopyAttribute : Attribute
    {
        public LightingCopyAttribute()
        {
        }
    }
}
