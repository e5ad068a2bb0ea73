/*
 * Wraps a distribution shell as a fixed space item. The shell itself supplies the graphic, its
 * board matrix is read once at construction, and Moveable is always false.
 */
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Db.Space;
using Prisarix.Data;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards
{
    public sealed class DbShell19SpaceItem : DbSpaceWrapperItem<DbScsShellDistr>
    {
        public DbShell19SpaceItem(DbScsShellDistr shell) : base(shell, shell.BoardMatrix)
        {
            Guard.ThrowIf.Argument.IsNull(shell, nameof(shell));
        }

        public override IDbGraphicProvider GraphicProvider => Item;

        public override bool Moveable => false;
    }
}
