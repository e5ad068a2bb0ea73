using System.Collections.Immutable;

namespace Prisarix.ASU.Core.ProjectModel.Cables;

/// <summary>
///   The route found for one span.
/// </summary>
public sealed record SpanRoute(SpanRouteState State, double LengthMm, CablePoint? Stuck = null)
{
  /// <summary>
  ///   The route's length, in millimetres.
  /// </summary>
  public double LengthMm { get; init; } = LengthMm;

  /// <summary>
  ///   Where the route got stuck, if it did.
  /// </summary>
  public CablePoint? Stuck { get; init; } = Stuck;

  /// <summary>
  ///   The legs the route is made of.
  /// </summary>
  public ImmutableArray<RouteLeg> Legs { get; init; } = ImmutableArray<RouteLeg>.Empty;

  /// <summary>
  ///   An estimated length, in millimetres, if there is one.
  /// </summary>
  public double? EstimatedMm { get; init; }
}
