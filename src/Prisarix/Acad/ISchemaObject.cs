namespace Prisarix.Acad;

/// <summary>
/// An object drawn on a schema sheet rather than in the model: checks of the model (connections,
/// turns of routes) skip it, and its complexes offer no lock commands.
/// </summary>
public interface ISchemaObject
{
}
