/*
 * Copies placement between the element items of a space and DbDwgElement drawing objects, in both
 * directions. SpaceSessionEditorController picks this synchronizer by its DwgType and DbType.
 * MoveDataToDb finds the item through the element's SpaceId. A movable item takes the drawing's
 * coordinate system. For any other item, the drawing element is reset to the stored placement,
 * which undoes the move. MoveDataToDwg creates a new drawing element for an element item and
 * stamps it with the item id.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.DbDwgObjects;
using Prisarix.CAE.Db;
using Prisarix.CAE.Db.Space;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.CadCommand.Commands.DbDwgEditor;

[Component]
public sealed class DbDwgElementSynchronizer : IDbDwgObjectSynchronizer
{
    private readonly IWoObjectFactory _objectFactory;

    public DbDwgElementSynchronizer(IWoObjectFactory objectFactory)
    {
        Guard.ThrowIf.Argument.IsNull(objectFactory, nameof(objectFactory));

        _objectFactory = objectFactory;
    }

    public Type DwgType => typeof(DbDwgElement);

    public DbSpaceItemType DbType => DbSpaceItemType.Element;

    public bool MoveDataToDb(SpaceEditorSession session, IAcadNode dwgObject)
    {
        Guard.ThrowIf.Argument.IsNull(session, nameof(session));
        Guard.ThrowIf.Argument.IsNull(dwgObject, nameof(dwgObject));

        // The caller chooses this synchronizer by DwgType, so the object is expected to be a
        // DbDwgElement. Any other type makes the cast throw.
        DbDwgElement dwgElement = (DbDwgElement)dwgObject;
        IDbSpaceElementItem spaceElement = session.GetSpaceItem(dwgElement.SpaceId) as IDbSpaceElementItem;

        // False means nothing changed, so this object alone does not cause a save.
        if (spaceElement == null)
        {
            return false;
        }

        if (spaceElement.Moveable)
        {
            Point3d position = new Point3d(), axeX = new Point3d(), axeY = new Point3d(), axeZ = new Point3d();
            dwgElement.GetCoordinateSystem(out position, out axeX, out axeY, out axeZ);

            spaceElement.TransformationAxeX = axeX;
            spaceElement.TransformationAxeY = axeY;
            spaceElement.TransformationAxeZ = axeZ;
            spaceElement.Position = position;
            return true;
        }

        // The item is not movable, so the drawing is put back to the database placement. It still
        // returns true, so the caller saves the space.
        dwgElement.SetPermanent3DMode();
        dwgElement.SetCoordinateSystem(spaceElement.Position, spaceElement.TransformationAxeX,
            spaceElement.TransformationAxeY, spaceElement.TransformationAxeZ);
        dwgElement.SaveMe();
        return true;
    }

    public void MoveDataToDwg(IAcadNet net, SpaceEditorSession session, IDbSpaceItem spaceItem)
    {
        Guard.ThrowIf.Argument.IsNull(session, nameof(session));
        Guard.ThrowIf.Argument.IsNull(spaceItem, nameof(spaceItem));
        if (spaceItem is not IDbSpaceElementItem spaceElement)
        {
            throw new ArgumentException($"{spaceItem.GetType().Name} is not support {nameof(IDbSpaceElementItem)}");
        }

        // Created at the item position with rotation 0 and a Z normal. The full axes are applied
        // just below.
        DbDwgElement dwgElement = _objectFactory.CreateObject<DbDwgElement>(net, default(ObjectId), spaceElement.Position, 0, Point3d.AxeZ);
        dwgElement.ToolTipString = spaceElement is ITooltipProvider tooltipProvider
            ? tooltipProvider.GetTooltip()
            : string.Empty;

        dwgElement.SetPermanent3DMode();
        dwgElement.SetCoordinateSystem(spaceElement.Position, spaceElement.TransformationAxeX,
            spaceElement.TransformationAxeY, spaceElement.TransformationAxeZ);
        // Stores the item id so that MoveDataToDb can find this item later through GetSpaceItem.
        dwgElement.SpaceId = spaceItem.ItemId.GetId();
        dwgElement.GraphicProvider = spaceElement.GraphicProvider;
        dwgElement.GenerateView();
        dwgElement.SaveMe();
    }
}
