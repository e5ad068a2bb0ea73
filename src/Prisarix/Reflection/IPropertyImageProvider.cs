/*
 * Declares one lookup that returns image info for a named property of an object.
 */
using Prisarix.Reflection;
using Prisarix.Studio.Forms;

namespace Prisarix.Reflection
{
    public interface IPropertyImageProvider
    {
        PropertyImageInfo GetImage(object obj, string propertyName);
    }
}
