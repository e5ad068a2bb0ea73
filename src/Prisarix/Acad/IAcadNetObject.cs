namespace Prisarix.Acad;

/// <summary>
/// An object of a drawing's net that is found among the net's nodes (<see cref="IAcadNet.GetNodes{T}"/>),
/// with its parent object and its own saving, as every <see cref="IAcadObject"/>.
/// </summary>
public interface IAcadNetObject : IAcadObject
{
}
