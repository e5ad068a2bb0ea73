/*
 * Extends a standard custom type descriptor with access to the object it describes.
 */
using System.ComponentModel;

namespace Prisarix.Reflection
{
    public interface IObjectTypeDescriptor : ICustomTypeDescriptor
    {
        object Object { get; }
    }
}
