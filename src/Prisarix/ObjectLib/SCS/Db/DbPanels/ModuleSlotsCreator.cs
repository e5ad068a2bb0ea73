/*
 * Lays out module slots on a UTP panel as a grid, or builds a single slot from a given matrix.
 * Every slot gets the constant 13 × 13 size.
 */
using System.Collections.Generic;
using Prisarix.Utils.Point3d;
using Prisarix.CAE.Db.Space;

namespace Prisarix.ObjectLib.SCS.Db.DbPanels;

internal static class ModuleSlotsCreator
{
    private const double DefaultWidth = 13;
    private const double DefaultHeight = 13;
    
    public static List<DbScsModuleSlot> CreatePanelSlots(DbScsSwitchUtpPanel panel)
    {
        Guard.ThrowIf.Argument.IsNull(panel, nameof(panel));
        var panelSlots = new List<DbScsModuleSlot>();

        // The outer loop runs SlotSize times and the inner one rows times, numbering slots from 1
        // across each pass of the outer loop.
        var rows = panel.SlotsCount / panel.SlotSize;
        var slotNumber = 1;
        
        double margin = 0.05;
        // Example: for Width 100, SlotsCount 24 and SlotSize 2, offsetX is 50 − 5 = 45, offsetY is
        // 0.55 × Depth, and slotWidth is (90 / 24) × 2 = 7.5. The first slot lands at X 37.5, Z
        // -7.5.
        double offsetX = panel.Width / 2 - panel.Width * margin;
        double offsetY = panel.Depth / 2 + panel.Depth * margin;

        var startPoint = new Point3d(offsetX, offsetY, 0);

        double slotWidth = ((panel.Width - 2 * panel.Width * margin) / panel.SlotsCount) * panel.SlotSize;

        for (int row = 1; row <= panel.SlotSize; row++)
        {
            for (int col = 1; col <= rows; col++)
            {
                var matrix = new SpaceItemMatrix3d
                {
                    Position = startPoint - new Point3d(slotWidth * col, 0, slotWidth * row),
                    TransformationAxeX = panel.MountingTransformMatrix.TransformationAxeX,
                    TransformationAxeY = panel.MountingTransformMatrix.TransformationAxeY,
                    TransformationAxeZ = panel.MountingTransformMatrix.TransformationAxeZ
                };

                panelSlots.Add(new DbScsModuleSlot(matrix, DefaultWidth, DefaultHeight, slotNumber++));
            }
        }

        return panelSlots;
    }
    
    public static DbScsModuleSlot CreateSlot(SpaceItemMatrix3d startMatrix, int slotNumber)
    {
        Guard.ThrowIf.Argument.IsNull(startMatrix, nameof(startMatrix));
        return new DbScsModuleSlot(startMatrix, DefaultWidth, DefaultHeight, slotNumber);
    }
}
