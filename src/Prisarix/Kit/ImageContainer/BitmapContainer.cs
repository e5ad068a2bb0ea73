/*
 * Wraps a non-null bitmap object behind IBitmapSource, rejecting null at construction so Source
 * and ToString can dereference it.
 */
using JetBrains.Annotations;

namespace Prisarix.Kit.ImageContainer
{
  [PublicAPI]
  public sealed class BitmapContainer : IBitmapSource
  {
    public BitmapContainer(object source)
    {
      Guard.ThrowIf.Argument.IsNull(source, nameof(source));
      Source = source;
    }

    #region IBitmapSource Members

    public object Source { get; }

    #endregion

    public override string ToString()
    {
      return Source.ToString();
    }
  }
}
