/*
 * A block widget holds child widgets, reachable by index or by id, and makes nested blocks, lines,
 * texts and tables at given points. It also reports its size and rectangle, takes an x and y
 * scale, and can explode.
 */
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad;

public interface IRpBlock: IRpWidget
{
    Point3d GetSize();
    RpRect GetRect();

    int GetWidgetCount();
    IRpWidget GetWidget(int id);
    IRpWidget GetWidget(string id);
    IRpWidget this[int id] { get; }
    IRpWidget this[string id] { get; }

    void SetScale(double x, double y);
    IRpBlock MakeBlock(string strName, Point3d p, bool needAlign);
    IRpBlock MakeBlock(string strName, string blockName, Point3d p);

    /// <summary>
    /// Without widths the line is drawn thin (zero width at both ends).
    /// </summary>
    IRpLine MakeLine(Point3d p1, Point3d p2, double fWidth1 = 0, double fWidth2 = 0);
    IRpText MakeText(Point3d p, string strStyle, string strText);
    IRpTable MakeTable(Point3d p);

    void Explode();
}
