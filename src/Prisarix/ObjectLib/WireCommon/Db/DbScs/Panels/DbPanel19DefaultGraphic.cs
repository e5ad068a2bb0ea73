/*
 * Builds and caches the default box graphic for a panel that spans a given number of slots. Get
 * hands back the stored graphic when the slot size and every part of the mounting matrix equal the
 * values saved with it. Otherwise it records the new inputs and builds a fresh box through Create.
 * Only one graphic is held, so switching back and forth between two placements rebuilds the box on
 * each switch.
 */
using Prisarix.CAE.Db.Space;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels
{
    internal sealed class DbPanel19DefaultGraphic
    {
        public const double UnitWidth = 482.5;
        public const double UnitHeight = 44;
        public const double Depth = 2.0;

        private static readonly EntityColor Color = new EntityColor(0.6, 0.6, 0.6, 1.0);

        private DbSpaceGraphics _cached;
        private int _cachedSlotSize;
        private Point3d _cachedPosition;
        private Point3d _cachedAxisX;
        private Point3d _cachedAxisY;
        private Point3d _cachedAxisZ;

        public IDbGraphic Get(int slotSize, ISpaceItemMatrix3d mountingMatrix)
        {
            if (_cached != null && IsCachedFor(slotSize, mountingMatrix))
            {
                return _cached;
            }
            _cachedSlotSize  = slotSize;
            _cachedPosition  = mountingMatrix.Position;
            _cachedAxisX     = mountingMatrix.TransformationAxeX;
            _cachedAxisY     = mountingMatrix.TransformationAxeY;
            _cachedAxisZ     = mountingMatrix.TransformationAxeZ;
            _cached = Create(slotSize, mountingMatrix);
            return _cached;
        }

        private static DbSpaceGraphics Create(int slotSize, ISpaceItemMatrix3d mountingMatrix)
        {
            // Slot sizes of zero or less count as one slot: slotSize 3 gives a height of 132, and
            // slotSize 0 gives 44.
            double height = UnitHeight * (slotSize > 0 ? slotSize : 1);

            // The 482.5 width is centred on the provider's CenterX and reaches 241.25 to either
            // side.
            double xMin = UnitSpaceGraphicProvider.CenterX - (UnitWidth / 2.0);
            double xMax = UnitSpaceGraphicProvider.CenterX + (UnitWidth / 2.0);
            // The box top sits at Depth + 20 = 22 and the box extends downward by the height, so
            // slotSize 2 spans z from -66 to 22.
            double zMax = Depth + 20.0;

            // The y extent is fixed at -1 to 1, whatever the slot size.
            double yMin = -1.0;
            double yMax = yMin + 2.0;

            double zMin = zMax - height;

            var min = new Point3d(xMin, yMin, zMin);
            var max = new Point3d(xMax, yMax, zMax);

            // Box corners are local coordinates; this matrix, built from the mounting position and
            // axes, places them in space.
            var matrix = new Matrix3d(mountingMatrix.Position, mountingMatrix.TransformationAxeX, mountingMatrix.TransformationAxeY,
                                      mountingMatrix.TransformationAxeZ);

            return DbSpaceBoxGraphics.Create(min, max, matrix, Color);
        }

        private bool IsCachedFor(int slotSize, ISpaceItemMatrix3d mountingMatrix)
        {
            return _cachedSlotSize == slotSize &&
                    // third stage struct transforms matrices, so reference equality does not work here
                   _cachedPosition == mountingMatrix.Position &&
                   _cachedAxisX    == mountingMatrix.TransformationAxeX &&
                   _cachedAxisY    == mountingMatrix.TransformationAxeY &&
                   _cachedAxisZ    == mountingMatrix.TransformationAxeZ;
        }
    }
}
