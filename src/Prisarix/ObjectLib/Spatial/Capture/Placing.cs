#nullable enable

namespace Prisarix.ObjectLib.Spatial.Capture
{
  /// <summary>The parameters of a place being created — an instruction rather than an edit: it
  /// has no single 'before' and 'after', the subject being not there at all until it is
  /// applied.</summary>
  /// <param name="Key">Identity of the place that is created.</param>
  /// <param name="Sign">The place's sign, or <c>null</c> for none.</param>
  public sealed record Placing(SpatialKey Key, string? Sign = null);
}
