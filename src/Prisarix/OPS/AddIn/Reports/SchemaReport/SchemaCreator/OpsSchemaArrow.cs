/*
 * Schema element drawn as a block at a point on a given layer. It starts as a small circle, and
 * SetRealArrows later swaps the block according to side and direction.
 */
using Prisarix.Acad;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator;

/// <summary>
/// Объект стрелка
/// </summary>
internal sealed class OpsSchemaArrow : SchemaObject
{
    public OpsSchemaArrow(AllignSides allign, ArrowDirection arrowDirection, Point3d coord,
        AcadSystemLayer layer)
        : base(null, coord, layer)
    {
        Allign = allign;
        Dir = arrowDirection;
        BlockName = "SS_CIRCLE_LITTLE";
    }

    public AllignSides Allign { get; set; }

    internal ArrowDirection Dir { get; set; }

    /// <summary>
    /// Each call first sets SS_CIRCLE. Only an arrow whose own side matches the given side then
    /// gets a directional block, chosen by Dir for BOTTOM and TOP. Other sides keep the circle.
    /// </summary>
    internal void SetRealArrows(AllignSides allign)
    {
        BlockName = "SS_CIRCLE";
        if (Allign != allign)
            return;

        if (Allign == AllignSides.BOTTOM)
        {
            BlockName = Dir == ArrowDirection.DOWN ? "SS_ARROW_DOWN" : "SS_ARROW_UP_DC";
        }
        else if (Allign == AllignSides.TOP)
        {
            BlockName = Dir == ArrowDirection.DOWN ? "SS_ARROW_DOWN_UPC" : "SS_ARROW_UP";
        }
    }
}
