/*
 * Wraps a non-null image object behind IImageSource; the constructor rejects null, and ToString
 * forwards to the wrapped object.
 */
using JetBrains.Annotations;

namespace Prisarix.Kit.ImageContainer
{
  [PublicAPI]
  public sealed class ImageContainer : IImageSource
  {
    public ImageContainer(object source)
    {
      Guard.ThrowIf.Argument.IsNull(source, nameof(source));
      Source = source;
    }

    #region IImageSource Members

    public object Source { get; }

    #endregion

    public override string ToString()
    {
      return Source.ToString();
    }
  }
}
