namespace Prisarix.EBimTools;

/// <summary>
/// A factory of the elements of the EBim model, registered for the model object type its
/// EBimElementFactoryAttribute names; its typed AddElement is found by reflection.
/// </summary>
public interface IEBimElementFactoryBase
{
}
