namespace Prisarix.Acad;

/// <summary>
/// Insulation drawn on a pipe as a node of its own.
/// </summary>
public interface ITbIsolation : IAcadNode
{
}
