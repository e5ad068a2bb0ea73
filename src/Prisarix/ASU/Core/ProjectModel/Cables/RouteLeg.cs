namespace Prisarix.ASU.Core.ProjectModel.Cables;

/// <summary>
///   One leg of a span's route: <paramref name="LengthMm"/> on <paramref name="Paper"/>, through <paramref name="Through"/>.
/// </summary>
public sealed record RouteLeg(int Paper, string Through, double LengthMm);
