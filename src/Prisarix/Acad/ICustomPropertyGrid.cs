namespace Prisarix.Acad;

/// <summary>
/// Interface for custom property grids.
/// </summary>
public interface ICustomPropertyGrid
{
    /// <returns>True if this kind of object is supported.</returns>
    bool SupportObject(object obj);

    /// <summary>
    /// Action for editing property grid
    /// </summary>
    void Show(object obj);
}
