using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Module;

/// <summary>
/// Результат поиска ближайшей стены.
/// </summary>
public readonly record struct NearestWall(double Distance, Point3d InwardNormal);
