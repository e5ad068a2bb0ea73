/*
 * A node whose view recalculation lifts its element's centre by the 3D height of the connector it
 * belongs to. It finds its graph node (the connector box) and takes the first wrapper on that node
 * as the parent. It reads the parent's connector Height3D and sets Center3D to the element centre
 * raised in Z by that height. Any missing link makes it return without changes.
 */
using Prisarix.Cad.DataContainers;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Objects;

public class TraceDependentObject : AcadNode
{
    public TraceDependentObject(IAcadNet net) : base(net)
    {
    }

    #region Overrides of AcadNode

    protected override void OnRecalcView()
    {
        var connectorBoxId = new GlobalId();
        var id = AcId;
        if (id.IsNull)
        {
            return;
        }
        // GetNode fills connectorBoxId through ref. It stays null when this object is not in the
        // graph.
        Net.WoHlGraphIterator.GetNode(ref connectorBoxId, AcId);
        if (connectorBoxId.IsNull)
        {
            return;
        }

        var parentWrapId = new GlobalId();
        Net.WoHlGraphIterator.GetNodeObjects(out var wrappers, out _, connectorBoxId);
        if (wrappers.Length != 0)
        {
            parentWrapId = wrappers[0];
        }
        // id is reused as an empty GlobalId, to test whether a parent wrapper was found.
        id = new GlobalId();
        if (parentWrapId == id)
        {
            return;
        }
        double height;
        {
            using (var doAccess = Net.ObjectDataAccess.GetObjectDataAccess(parentWrapId))
            {
                height = doAccess.WoConnector.Height3D;
            }
        }
        using (var doAccess = GetDataAccess())
        {
            var point = doAccess.WoElement.Center;
            doAccess.WoElement.Center3D = new Point3d(point.X, point.Y, point.Z + height);
        }
    }
    #endregion
}
