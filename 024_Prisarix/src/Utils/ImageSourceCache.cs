namespace Prisarix.Utils;

using System.Drawing.Imaging;
using System.IO;
using Prisarix.Kit.ImageContainer;
using Prisarix.Platform.Platform;
using Prisarix.Studio;

/// <summary>
/// The images of the image enums' values (Images.X of each part) as bitmap sources, which both the WPF controls and
/// the Windows Forms menus (ImageUtils.BitmapSourceToBitmap) take: the picture that the Studio's image cache reads
/// for the value from its part's resource set; null for a value without one.
/// </summary>
[Component]
public sealed class ImageSourceCache : IImageSourceCache
{
  public IImageSource GetImage(object obj)
  {
    var image = ImageCache.GetImage(obj);
    if (image == null)
    {
      return null;
    }

    using var png = new MemoryStream();
    image.Save(png, ImageFormat.Png);
    return ImageUtils.ConvertByteArrayToImageSource(png.ToArray());
  }
}
