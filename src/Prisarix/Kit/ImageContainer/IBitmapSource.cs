namespace Prisarix.Kit.ImageContainer;

/// <summary>
/// An image whose <see cref="IImageSource.Source"/> is a bitmap (a WPF <c>BitmapSource</c>), which the image
/// helpers can convert to a drawing bitmap or encode to bytes.
/// </summary>
public interface IBitmapSource : IImageSource
{
}
