/*
 * Converts points and scalar values to and from paper and model coordinates. Every method takes
 * the paperId first, and the method name gives the direction. Sizes and squares are scaled as
 * plain doubles, while points are returned as new Point3d values.
 */
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad;

/// <summary>
/// Сервис для масштабирования точек связанных с Cad-документом.
/// </summary>
public interface ICadScaleService
{
    Point3d GetPointScaledToPaper(int paperId, Point3d point);
    Point3d GetPointScaledFromPaper(int paperId, Point3d point);
    double GetSizeScaledToPaper(int paperId, double val);
    double GetSquareScaledToModel(int paperId, double val);
    Point3d GetPointScaledToModel(int paperId, Point3d point);
    double GetSizeScaledToModel(int paperId, double val);

    Point3d GetPointScaledFromModel(int paperId, Point3d point);
    double GetSizeScaledFromModel(int paperId, double val);
}
