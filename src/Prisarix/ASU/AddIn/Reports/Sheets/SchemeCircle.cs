using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>Окружность в координатах чертежа.</summary>
/// <param name="Center">Центр.</param>
/// <param name="Radius">Радиус, мм.</param>
public readonly record struct SchemeCircle(Point3d Center, double Radius);
