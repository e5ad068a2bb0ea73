namespace Prisarix.ASU.Core.ProjectModel.Cables;

/// <summary>
///   How long a cable span runs, in metres, without and with its reserve; <paramref name="Estimated"/> marks a length that is only estimated.
/// </summary>
public readonly record struct SpanLength(double Metres, double WithReserveMetres, bool Estimated = false);
