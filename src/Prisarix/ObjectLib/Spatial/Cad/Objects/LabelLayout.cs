using System.Collections.Immutable;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.Spatial.Cad.Objects;

/// <summary>
/// Макет надписи на плане: строки по центру места и высота текста в мм.
/// </summary>
/// <param name="Lines">Строки надписи.</param>
/// <param name="Corners">Левый нижний угол каждой строки.</param>
/// <param name="Height">Высота текста, мм.</param>
public sealed record LabelLayout(ImmutableArray<string> Lines, ImmutableArray<Point3d> Corners, double Height);
