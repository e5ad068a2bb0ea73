/*
 * Declares a descriptor's own image plus a lookup that asks a given property image provider for
 * one.
 */
using Prisarix.Studio.Forms;
using System.Drawing;

namespace Prisarix.Reflection
{
    public interface IPropertyDescriptorImageProvider
    {
        PropertyImageInfo Image { get; }
        PropertyImageInfo GetImageForCustomImageProvider(IPropertyImageProvider propertyImageProvider);
    }
}
