using Prisarix.Utils.Point3d;

namespace Prisarix.Electrica.Calc.LightCalcPM.Isolines;

/// <summary>
/// Контур изолинии, разбитый на части: каждая часть — отдельная ломаная из точек модели, части
/// идут по порядку обхода контура.
/// </summary>
public sealed class ContourLoop
{
    /// <param name="parts">Части контура по порядку обхода</param>
    public ContourLoop(Point3d[][] parts)
    {
        Guard.ThrowIf.Argument.IsNull(parts, nameof(parts));
        Parts = parts;
    }

    /// <summary>
    /// Части контура по порядку обхода; массив не копируется.
    /// </summary>
    public Point3d[][] Parts { get; }
}
