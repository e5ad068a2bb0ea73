/*
 * Wraps a panel as a space item that is placed by the panel's board matrix and cannot be moved. It
 * draws through the panel itself when the panel implements IDbGraphicProvider; otherwise its
 * provider is null.
 */
using Prisarix.CAE.Db.Space;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels
{
    public sealed class DbPanel19SpaceItem : DbSpaceWrapperItem<IDbScsPanel>
    {
        public DbPanel19SpaceItem(IDbScsPanel panel)
            : base(panel, panel.BoardMatrix)
        {
            Guard.ThrowIf.Argument.IsNull(panel, "panel");
        }

        public override IDbGraphicProvider GraphicProvider => Item as IDbGraphicProvider;


        public override bool Moveable
        {
            get
            {
                return false;
            }
        }
    }
}
