/*
 * Wraps a unit matrix as a space item: the same matrix is passed as both the wrapped item and its
 * placement, and it is drawn with the shared unit-space graphic.
 */
using Prisarix.CAE.Db.Space;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards
{
    public sealed class DbScsShell19UnitSpaceItem : DbSpaceWrapperItem<SpaceItemMatrix3d>
    {
        public DbScsShell19UnitSpaceItem(SpaceItemMatrix3d unitMatrix) : base(unitMatrix, unitMatrix)
        {
        }

        public override IDbGraphicProvider GraphicProvider => UnitSpaceGraphicProvider.Instance;
    }
}
