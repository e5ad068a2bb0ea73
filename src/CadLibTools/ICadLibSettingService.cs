using CadLibTools.BimModel;
using CadLibTools.CadLibSettings;
using Prisarix.Acad;

namespace CadLibTools;

/// <summary>
/// Asks the user for the settings of an export into a CAD library database.
/// </summary>
public interface ICadLibSettingService
{
    /// <summary>
    /// Shows the export settings for the database's grids and BIM structure and the model's floors.
    /// </summary>
    /// <returns>The confirmed settings, or null when the user cancelled.</returns>
    CadLibExportSettings? GetInsertSettings(ICwCadLibGridManager grids, ICwCadLibBIM bim, CadLibBimModel bimModel);
}
