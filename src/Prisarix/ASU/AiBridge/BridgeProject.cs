/*
 * Opens an assistant session over the current project. When both a current project and the
 * system-element data source are present, it opens a table store on that source, builds the
 * project model from the store and the settings, adds a catalog of the shared database sources and
 * the project, and hands the store to the session. If either is missing, Open returns null; if
 * building fails, the store is closed before the error goes on.
 */
using System;
using System.IO;
using System.Linq;
using Prisarix.ASU.AiBridge.Channel;
using Prisarix.ASU.AiBridge.Catalog;
using Prisarix.ASU.Assistant;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.Data.DataBaseMager;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Studio.Solution;
using Prisarix.Utils;

namespace Prisarix.ASU.AiBridge;

/// <summary>
/// Переходник открытого проекта к мосту: открывает сессию со срезом проекта для ассистента. Без открытого проекта сессии нет.
/// </summary>
[Component]
public sealed class BridgeProject : IBridgeProject<AssistantContext>
{
    private readonly IDatabaseProxyComponent _databaseProxy;
    private readonly IAsuSettingService _settingService;
    private readonly ICaeApplication _caeApplication;
    private readonly IGlbDbLoader _databases;
    private readonly IDeferredActions _deferred;

    public BridgeProject(IDatabaseProxyComponent databaseProxy, IAsuSettingService settingService,
        ICaeApplication caeApplication, IGlbDbLoader databases, IDeferredActions deferred)
    {
        Guard.ThrowIf.Argument.IsNull(databaseProxy, nameof(databaseProxy));
        Guard.ThrowIf.Argument.IsNull(settingService, nameof(settingService));
        Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
        Guard.ThrowIf.Argument.IsNull(databases, nameof(databases));
        Guard.ThrowIf.Argument.IsNull(deferred, nameof(deferred));
        _databaseProxy = databaseProxy;
        _settingService = settingService;
        _caeApplication = caeApplication;
        _databases = databases;
        _deferred = deferred;
	}

	public BridgeSession<AssistantContext>? Open()
    {
        IProject? project = _caeApplication.CurProject;
        IDataSource? source = _databaseProxy.GetDb(typeof(DbAsuSystemElement));
        if (project == null || source == null)
        {
            return null;
        }
        // хранилище живет, пока живет сессия; при ошибке построения сессии оно закрывается.
        var store = AsuTables.OpenStore(source, _deferred);
		try
        {
            var settings = _settingService.Settings;
            var model = new AsuProjectModel(store, settings);
            var catalog = Catalog(source);
            // GetDirectoryName gives null for a root or null path, and that becomes an empty
            // string; for D:\Proj\a.prj the result is D:\Proj.
            var path = Path.GetDirectoryName(project.Path) ?? string.Empty;
            return new BridgeSession<AssistantContext>(new AssistantContext(model, catalog, project.Name), path, store);
        }
        catch
        {
            store.Dispose();
            // A plain throw keeps the original stack trace.
            throw;
        }
    }

    /// <summary>Каталог: источники общей базы и текущий проект.</summary>
    private PlatformCatalog Catalog(IDataSource project)
    {
        // With no shared database loaded, an empty array is used; ToArray copies the sources as
        // they are when the session opens.
        IDataBaseInfo[] sources = _databases.DataBase?.AllSources.ToArray() ?? Array.Empty<IDataBaseInfo>();
        // The export function creates a new exporter on the project source for each record it
        // exports.
        return new PlatformCatalog(project, sources, record => new DataBaseExporter(project).Export(record));
    }
}
