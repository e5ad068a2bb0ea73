using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Prisarix.NativeWrappersGenerator
{
    internal static class BlittableHelper
    {
        // Defines whether a type is a blittable type or not.
        internal static bool IsBlittable(this Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            // Arrays cannot be pinned through an uninitialized instance, so an array counts as
            // blittable only when its element is a blittable value type.
            if (type.IsArray)
            {
                var elem = type.GetElementType();
                Guard.ThrowIf.Variable.IsNull(elem, nameof(elem));
                return elem.IsValueType && elem.IsBlittable();
            }

            // A structure holding an array or a string is never blittable; Mono pins it all the same.
            if (type.IsValueType && Array.Exists(type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), f => f.FieldType.IsArray || f.FieldType == typeof(string)))
                return false;

            try
            {
                // Pinning an object fails for non-blittable layouts, so a successful pin-and-free
                // serves as the test; any exception means not blittable.
                GCHandle.Alloc(FormatterServices.GetUninitializedObject(type), GCHandleType.Pinned).Free();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
