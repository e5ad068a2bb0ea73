namespace Prisarix.CAE.Db.Space;

/// <summary>
/// Default members give ElementId 0 and Moveable true to any implementer that does not override
/// them.
/// </summary>
public interface IDbSpaceElementItem : IDbSpaceItem, ISpaceItemMatrix3d
{
	public int ElementId => 0;

	public bool Moveable => true;

	Prisarix.Graphic.Interfaces.IDbGraphicProvider GraphicProvider { get; }

	void UpdateGraphicProvider();

	System.Collections.Generic.IEnumerable<Prisarix.Graphic.EntityGraphics.IShellEntity> GetGraphics();

	System.Type DbIdType { get; }
}
