namespace Prisarix.Acad;

/// <summary>
/// A node whose drawing depends on other objects: when the CAD side reports that it needs an update,
/// the views of the complex that owns it are refreshed.
/// </summary>
public interface INeedableUpdate
{
}
