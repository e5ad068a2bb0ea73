namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

/// <summary>
/// The sheets of the project: whether a sheet name is taken, and making a new plan sheet.
/// </summary>
public interface IProjectSheets
{
    /// <summary>
    /// Whether a sheet or a plan file beside the project already has the name, ignoring case.
    /// </summary>
    bool Has(string name);

    /// <summary>
    /// Makes a plan sheet with the name and returns its id, or null when no project is open or no sheet was made.
    /// </summary>
    int? Create(string name);
}
