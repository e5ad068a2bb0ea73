using System.Drawing;
using Prisarix.Kit.ImageContainer;

namespace Prisarix.Studio
{
    /// <summary>
    /// <see cref="ImageUtils"/> conversions as extension methods of image sources.
    /// </summary>
    public static class ImageUtilsExtensions
    {
        /// <summary>
        /// The image as a Windows Forms bitmap, shared through the <see cref="ImageUtils"/> cache;
        /// null for a source that is not a bitmap.
        /// </summary>
        public static Image BitmapSourceToBitmap(this IImageSource source) => ImageUtils.BitmapSourceToBitmap(source);
    }
}
