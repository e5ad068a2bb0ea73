using CadLibTools.BimModel;
using CadLibTools.CadLibSettings;
using Prisarix.Acad;
using Prisarix.Utils;

namespace CadLibTools;

/// <summary>
/// Shows the export settings in a modal property window; the settings are returned only when the
/// user confirms the window.
/// </summary>
[ComponentAttribute(Singletone = false)]
internal sealed class CadLibSettingService : ICadLibSettingService
{
    public CadLibExportSettings? GetInsertSettings(ICwCadLibGridManager grids, ICwCadLibBIM bim, CadLibBimModel bimModel)
    {
        Guard.ThrowIf.Argument.IsNull(grids, nameof(grids));
        Guard.ThrowIf.Argument.IsNull(bim, nameof(bim));
        Guard.ThrowIf.Argument.IsNull(bimModel, nameof(bimModel));

        // The settings pick the first building and system of the database when they are made.
        var settings = new CadLibExportSettings(grids, bim, bimModel);

        var form = new CadLibExportForm();
        form.SelectObject(new CadLibExportSettingsViewModel(settings));

        return form.ShowDialog() == true ? settings : null;
    }
}
