/*
 * Describes a contour through its vertex array, area, text layer and plot flag, plus an optional
 * circle with its own position, size, text, text size and font. Rectangles can be added from
 * points with a name, then removed, renamed, and read back as vertices or as a width and height.
 */
using Prisarix.Acad;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.CadWoIfaces;

public interface IWoCadContour
{
    // Необходимые параметры
    string ContourTextLayer { get; set; }
    bool ContourIsShowRectsOnPlan { get; set; }
    string[] ContourRectArray { get; }
    bool ContourIsCircle { get; set; }
    bool ContourIsPlotable { get; set; }
    Point3d ContourCirclePosition { get; set; }
    double ContourCircleSize { get; set; }
    double ContourCircleTextSize { get; set; }
    string ContourCircleText { get; set; }
    string ContourCircleTextFont { get; set; }
    double Area { get; }

    Point3d[] ContourVertexArray { get; set; }

    // Команды
    Point3d[] ContourRectVertexArray(int index);
    /// <summary>
    /// Width and height come back through the ref arguments.
    /// </summary>
    void ContourRectData(int index, ref double w, ref double h);
    void ContourAddVertex(int index, Point3d pos);
    void ContourRemVertex(int index);
    ErrCode ContourAddRect(Point3d[] points, string name);
    ErrCode ContourRemRect(int remIndex);
    void SetContourVertex(int index, Point3d pos);
    void SetContourCircleTextStyle();
    void SetContourName(int index, string name);
}
