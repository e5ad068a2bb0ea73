/*
 * Places a panel in a rack's coordinate system. The constructor reads the rack's unit count,
 * marking type and panel mount matrix once. TryGetPanelPosition combines that matrix with the
 * inverse of the panel's own mounting matrix, then lowers the origin by the slot height and keeps
 * the axes.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.SCS;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;

internal sealed class PanelOffsetCalculator
{
    private const double UnitSize = 44.45;

    private readonly int _rackUnitCapacity;

    private readonly ScsMarkingType _rackMarkingType;

    private readonly Matrix3d _rackPanelMountPoint;

    /// <summary>
    /// If rack.Db is not a DbScsShellDistr, all three fields keep their default values.
    /// </summary>
    public PanelOffsetCalculator(ScsShellDistr rack)
    {
        if (rack.Db is DbScsShellDistr dbRack)
        {
            _rackUnitCapacity = dbRack.DbCellCount;
            _rackMarkingType = rack.MarkingType;

            var unitMatrix = dbRack.UnitMatrix;
            _rackPanelMountPoint = new Matrix3d(unitMatrix.Position, unitMatrix.TransformationAxeX, unitMatrix.TransformationAxeY, unitMatrix.TransformationAxeZ);
        }
    }

    public bool TryGetPanelPosition(IScsPanel panel, out Matrix3d position)
    {
        if (panel.DbRef is not IDbScsPanel dbPanel)
        {
            position = new Matrix3d();
            return false;
        }

        var panelMatrix = dbPanel.MountingTransformMatrix;
        var inversedPanelMatrix = new Matrix3d(panelMatrix.Position, panelMatrix.TransformationAxeX, panelMatrix.TransformationAxeY, panelMatrix.TransformationAxeZ).Inverse();

        // Undoes the panel's own mounting transform and then applies the rack mount point; the
        // result is the panel's pose in rack space.
        var endMatrix = _rackPanelMountPoint * inversedPanelMatrix;
        endMatrix.GetCoordinateSystem(out Point3d point, out Point3d x, out Point3d y, out Point3d z);

        var panelPoint = GetPanelTranslationWithHeight(panel, point);
        position = new Matrix3d(panelPoint, x, y, z);

        return true;
    }

    private Point3d GetPanelTranslationWithHeight(IScsPanel panel, in Point3d mountPoint)
    {
        // With IEC60297 marking, slot 1 drops by nothing and slot 3 drops by 2 × 44.45 = 88.9.
        // Other markings measure from the panel's end slot, so a capacity of 42 with SlotEndNumber
        // 40 also gives 88.9.
        double height = _rackMarkingType == ScsMarkingType.IEC60297 ? (panel.SlotNumber - 1) * UnitSize : (_rackUnitCapacity - panel.SlotEndNumber) * UnitSize;
        return new Point3d(mountPoint.X, mountPoint.Y, mountPoint.Z - height);
    }
}
