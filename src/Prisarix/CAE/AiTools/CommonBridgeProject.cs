using System.IO;
using Prisarix.CAE.AiBridge.Channel;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Data.DataBaseMager;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.CAE.AiTools;

/// <summary>Open the project of this evviVel</summary>
/// <param name="application">Open project and its documents</param>
/// <param name="databaseProxy">Database of the open project</param>
/// <param name="databases">All the databases open in evviVel</param>
/// <param name="information">Title and version of the product</param>
[Component]
public sealed class CommonBridgeProject(
    ICaeApplication application,
    IDatabaseProxyComponent databaseProxy,
    IGlbDbLoader databases,
    IApplicationInformation information) :
    IBridgeProject<ProjectContext>
{
    /// <summary>
    /// A missing dependency fails here, when the component is built, and not later on the first
    /// call of Open.
    /// </summary>
    private readonly ICaeApplication _application = application.ThrowIfNull();
    private readonly IDatabaseProxyComponent _databaseProxy = databaseProxy.ThrowIfNull();
    private readonly IGlbDbLoader _databases = databases.ThrowIfNull();
    private readonly IApplicationInformation _information = information.ThrowIfNull();

    /// <inheritdoc />
    public BridgeSession<ProjectContext>? Open()
    {
        // With no project open, or no database behind it, there is no session and Open returns
        // null; the tools get no context to run over.
        if (_application.CurProject is not { } project
            || _databaseProxy.GetDb(null) is not { } database)
            return null;
        // The catalog is built anew on each Open, so it lists the databases open in evviVel at
        // that moment.
        var context = new ProjectContext(
            project,
            database,
            PlatformCatalog.Of(database, _databases),
            _information.ApplicationName);
        // A project path with no directory part gives an empty folder for the session, not null.
        return new BridgeSession<ProjectContext>(
            context,
            Path.GetDirectoryName(project.Path) ?? string.Empty);
    }
}
