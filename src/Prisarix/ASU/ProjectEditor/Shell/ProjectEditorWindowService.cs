/*
 * Holds the services injected by the component container together with a reference to the open
 * editor window. The constructor rejects null for all seven dependencies and stores them in
 * readonly fields. Close is the only member with behaviour: it closes the window if one is held.
 */
using System.Windows;
using Prisarix.Scaffolding;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.ProjectEditor.Checks;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Graphic.UI.Services;
using Prisarix.Utils;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Инкапсулирует и координирует работу окна
/// </summary>
[Component]
public sealed class ProjectEditorWindowService : IProjectEditorWindowService
{
    // ReSharper disable once ReplaceWithPrimaryConstructorParameter
    public ProjectEditorWindowService(
        IDatabaseProxyComponent databaseProxy,
        IEngProjectService engProjectService,
        IAsuSettingService projectSettings,
        IProjectDocuments documents,
        IProjectCheckSettings checkSettings,
        IGeometry3DViewerControlResolver viewers,
        IDeferredActions deferred)
    {
        // All seven dependencies are required, and a null argument fails construction before any
        // field is assigned.
        Guard.ThrowIf.Argument.IsNull(databaseProxy);
        Guard.ThrowIf.Argument.IsNull(engProjectService);
        Guard.ThrowIf.Argument.IsNull(projectSettings);
        Guard.ThrowIf.Argument.IsNull(documents);
        Guard.ThrowIf.Argument.IsNull(checkSettings);
        Guard.ThrowIf.Argument.IsNull(viewers);
        Guard.ThrowIf.Argument.IsNull(deferred);

        _databaseProxy = databaseProxy;
        _engProjectService = engProjectService;
        _projectSettings = projectSettings;
        _documents = documents;
        _checkSettings = checkSettings;
        _viewers = viewers;
        _deferred = deferred;
    }

    /// <inheritdoc />
    public void Close()
    {
        // The null-conditional call makes Close a no-op while _window is null.
        _window?.Close();
    }

    private readonly IDatabaseProxyComponent _databaseProxy;
    private readonly IEngProjectService _engProjectService;
    private readonly IAsuSettingService _projectSettings;
    private readonly IProjectDocuments _documents;
    private readonly IProjectCheckSettings _checkSettings;
    private readonly IGeometry3DViewerControlResolver _viewers;
    private readonly IDeferredActions _deferred;
    /// <summary>
    /// The only mutable field. While it is null, Close does nothing.
    /// </summary>
    private ProjectEditorWindow? _window;
}
