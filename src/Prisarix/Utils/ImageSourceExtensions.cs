namespace Prisarix.Utils;

using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Prisarix.Kit.ImageContainer;

/// <summary>
/// Turns the images of the image container into images that WPF controls show.
/// </summary>
public static class ImageSourceExtensions
{
  /// <summary>
  /// The image of <paramref name="image"/> as a WPF image: a WPF image as it is, a bitmap or an
  /// icon converted. Null for a null image or one of any other kind.
  /// </summary>
  public static ImageSource ToImageSource(this IImageSource image)
  {
    switch (image?.Source)
    {
      case ImageSource imageSource:
        return imageSource;
      case System.Drawing.Icon icon:
        return Freeze(Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions()));
      case System.Drawing.Bitmap bitmap:
        return FromBitmap(bitmap);
      case System.Drawing.Image picture:
        using (var bitmap = new System.Drawing.Bitmap(picture))
        {
          return FromBitmap(bitmap);
        }

      default:
        return null;
    }
  }

  private static ImageSource FromBitmap(System.Drawing.Bitmap bitmap)
  {
    var handle = bitmap.GetHbitmap();
    try
    {
      return Freeze(Imaging.CreateBitmapSourceFromHBitmap(handle, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions()));
    }
    finally
    {
      DeleteObject(handle);
    }
  }

  private static ImageSource Freeze(BitmapSource source)
  {
    // A frozen image can be shown from any thread.
    source.Freeze();
    return source;
  }

  [DllImport("gdi32.dll")]
  [return: MarshalAs(UnmanagedType.Bool)]
  private static extern bool DeleteObject(IntPtr handle);
}
