/*
 * Puts an assembled switch panel into a kit's space as a non-movable item with a new default
 * matrix, taking its graphics from the panel.
 */
using Prisarix.CAE.Db.Space;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit;

public sealed class DbScsSwitchUtpPanelWrapper : DbSpaceWrapperItem<DbScsSwitchUtpPanel>
{
    public DbScsSwitchUtpPanelWrapper(DbScsSwitchUtpPanel item) : base(item, new SpaceItemMatrix3d())
    {
    }

    public override IDbGraphicProvider GraphicProvider => Item;

    public override bool Moveable => false;
}
