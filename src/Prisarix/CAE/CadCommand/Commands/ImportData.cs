/*
 * A UI-type CAD command that copies data from the active external source into the add-in's current
 * database. It does nothing when there is no database, no external source or no active source.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.Data.DataBaseMager;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
///     Импорт из внешнего источника.
/// </summary>
[CadCommand]
public sealed class ImportData : ICadCommand
{
    private readonly IDatabaseProxyComponent _databaseProxyComponent;
    private readonly IGlbDbLoader _glbDbLoader;

    public ImportData(IGlbDbLoader glbDbLoader, IDatabaseProxyComponent databaseProxyComponent)
    {
        _glbDbLoader = glbDbLoader;
        _databaseProxyComponent = databaseProxyComponent;
    }

    public string Group => "CWP_TOOLBAR_CMDS";

    public string Name => "CW_IMPORT_DATA";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadNetUi;

    public void Invoke()
    {
        // With no open add-in database there is nothing to import into, so the command ends
        // without a message.
        if (AddIn.DataBase == null) return;

        var externalSources = _glbDbLoader.DataBase.ExternalSources;
        var activeSource = AddIn.GetActiveSource(_databaseProxyComponent.DeviceAssembly);

        // An empty source list or a missing active source also ends the command silently, before
        // any wrapper is built.
        if (externalSources.Count == 0 || activeSource == null) return;

        // The loader wraps the active source, and the wrapper is passed to ExportFromExternal.
        AddIn.DataBase.ExportFromExternal(_glbDbLoader.GetDataBaseWrapper(activeSource));
    }
}
