using Prisarix.Data;

namespace Prisarix.Acad;

/// <summary>
/// A drawing object that refers to a catalogue record by its id (<see cref="IDbIdProvider.DbId"/>):
/// the objects whose record is picked or replaced from the database (bus changers, replace and
/// synchronisation services).
/// </summary>
public interface IAcadDbIdObject : IAcadObject, IDbIdProvider
{
}
