namespace Prisarix.CAE.Db.Space;

/// <summary>
/// An element of a space item. Implementers without an element number give ElementId 0, and
/// those that do not restrict moving give Moveable true.
/// </summary>
public interface IDbSpaceElementItem : IDbSpaceItem, ISpaceItemMatrix3d
{
	int ElementId { get; }

	bool Moveable { get; }

	Prisarix.Graphic.Interfaces.IDbGraphicProvider GraphicProvider { get; }

	void UpdateGraphicProvider();

	System.Collections.Generic.IEnumerable<Prisarix.Graphic.EntityGraphics.IShellEntity> GetGraphics();

	System.Type DbIdType { get; }
}
