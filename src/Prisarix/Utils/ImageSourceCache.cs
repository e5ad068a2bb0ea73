namespace Prisarix.Utils;

using System.Collections.Generic;
using Prisarix.Kit.ImageContainer;
using Prisarix.Platform.Platform;
using Prisarix.Studio;

/// <summary>
/// The images of the image enums' values (Images.X of each part) as bitmap sources, which both the WPF controls and
/// the Windows Forms menus (ImageUtils.BitmapSourceToBitmap) take: the picture that the Studio's image cache reads
/// for the value from its part's resource set, converted once (the Studio's ImageConverter) and kept; null for a value
/// without one.
/// </summary>
[Component]
public sealed class ImageSourceCache : IImageSourceCache
{
  private readonly Dictionary<object, IImageSource> _sources = new Dictionary<object, IImageSource>();

  public IImageSource GetImage(object obj)
  {
    if (obj == null)
    {
      return null;
    }

    if (!_sources.TryGetValue(obj, out var source))
    {
      source = ImageConverter.Convert(ImageCache.GetImage(obj));
      // As the image cache does, a value without a picture is not kept, so it is looked up again.
      if (source != null)
      {
        _sources.Add(obj, source);
      }
    }

    return source;
  }
}
