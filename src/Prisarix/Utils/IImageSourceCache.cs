/*
 * Returns an IImageSource for any object passed to GetImage.
 */
namespace Prisarix.Utils;

using Prisarix.Kit.ImageContainer;

public interface IImageSourceCache
{
  IImageSource GetImage(object obj);
}
