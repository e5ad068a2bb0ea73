namespace Prisarix.Acad;

/// <summary>
/// A data-only object of a net: it has no entity of its own in the drawing, only its id and its
/// data, and takes part in master/slave relations like the drawn objects (see <see cref="AcadData"/>).
/// </summary>
public interface IAcadData : IAcadMasterSlaveObject
{
}
