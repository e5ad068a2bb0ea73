/*
 * Manages one project editor window: it opens the window on demand, brings an existing one to the
 * front and tears it down on close. While the window is open, edits and window actions from
 * outside are routed through its AsuEditorProduct. When the window is closed, those edits and
 * actions run directly on the current project model. Plan-object lookups are answered by passing
 * the current model to PlanObjectRows. _window and _product are set together in Show and cleared
 * together when the window closes.
 */
using System;
using System.Collections.Immutable;
using System.Windows;
using Guard;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Location;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.ProjectEditor.Shell.Checks;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.Graphic.UI.Services;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;
using Prisarix.Utils;

namespace Prisarix.ASU.ProjectEditor.Composition
{
    [Component]
    public sealed partial class ProjectEditorWindowService : IProjectEditorWindowService, IPlanObjectLocator
    {
        private readonly IDatabaseProxyComponent _databaseProxy;
        private readonly IEngProjectService _engProjectService;
        private readonly IAsuProjectModelService _models;
        private readonly IAsuProjectDocuments _documents;
        private readonly IProjectCheckSettings _checkSettings;
        private readonly IGeometry3DViewerControlResolver _viewers;
        private readonly IDeferredActions _deferred;
        private readonly Func<IProjectPlans> _plans;
        private readonly Func<IProjectCables> _cables;
        private readonly IEditorGuideMemory _guideMemory;
        /// <summary>
        /// Null until Show builds the window, and null again after it closes. Paired with _product,
        /// which is disposed in the same Closed handler.
        /// </summary>
        private ProjectEditorWindow? _window;
        private AsuEditorProduct? _product;

        public ProjectEditorWindowService
        (
            IDatabaseProxyComponent databaseProxy,
            IEngProjectService engProjectService,
            IAsuProjectModelService models,
            IAsuProjectDocuments documents,
            IProjectCheckSettings checkSettings,
            IGeometry3DViewerControlResolver viewers,
            IDeferredActions deferred,
            Func<IProjectPlans> plans,
            Func<IProjectCables> cables,
            IEditorGuideMemory guideMemory
        )
        {
            ThrowIf.Argument.IsNull(databaseProxy, nameof(databaseProxy));
            ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
            ThrowIf.Argument.IsNull(models, nameof(models));
            ThrowIf.Argument.IsNull(documents, nameof(documents));
            ThrowIf.Argument.IsNull(checkSettings, nameof(checkSettings));
            ThrowIf.Argument.IsNull(viewers, nameof(viewers));
            ThrowIf.Argument.IsNull(deferred, nameof(deferred));
            ThrowIf.Argument.IsNull(plans, nameof(plans));
            ThrowIf.Argument.IsNull(cables, nameof(cables));
            ThrowIf.Argument.IsNull(guideMemory, nameof(guideMemory));
            _databaseProxy = databaseProxy;
            _engProjectService = engProjectService;
            _models = models;
            _documents = documents;
            _checkSettings = checkSettings;
            _viewers = viewers;
            _deferred = deferred;
            _plans = plans;
            _cables = cables;
            _guideMemory = guideMemory;
        }

        public void Show()
        {
            // A second Show never builds a second window. Instead it restores a minimized window
            // to normal and activates it.
            if (_window is not null)
            {
                if (_window.WindowState == WindowState.Minimized) _window.WindowState = WindowState.Normal;
                _window.Activate();
                return;
            }
            // Opening needs both the data source for DbAsuSystemElement and a loaded model. If
            // either is missing, Show returns without building anything and leaves both fields
            // null.
            IDataSource? target = _databaseProxy.GetDb(typeof(DbAsuSystemElement));
            if (target is null || _models.Model() is not { } model) return;
            (AsuEditorProduct product, ProjectEditorWindow window) = Build(model, target);
            // On close the product is disposed and both fields are reset. The next Show then
            // builds a fresh window and product instead of reusing disposed ones.
            window.Closed += (_, _) =>
            {
                product.Dispose();
                _window = null;
                _product = null;
            };
            // Both fields are set before window.Show, so the instance is already recorded as open
            // when it appears.
            _window = window;
            _product = product;
            window.Show();
        }

        /// <summary>
        /// Does nothing when no window is open. Otherwise closing raises the Closed handler, which
        /// clears the state.
        /// </summary>
        public void Close() => _window?.Close();

        /// <summary>
        /// Runs later through the deferred queue, wrapped by GuardedAction. Show first opens or
        /// raises the window. If Show could not open it, _product stays null and GoTo is skipped.
        /// </summary>
        public void ShowRow(TreeRowKey row) =>
            _deferred.Post(() => GuardedAction.Run(() =>
            {
                Show();
                _product?.Window.GoTo(row);
            }));

        public bool Write(Func<AsuProjectModel, bool> edit)
        {
            ThrowIf.Argument.IsNull(edit, nameof(edit));
            // With the editor open, the edit goes through the product's RunFromOutside; otherwise
            // it runs inside model.Attempt. The result is false when no model is loaded, and
            // otherwise whatever the chosen call returns.
            if (_product is { } product) return product.RunFromOutside(edit);
            if (_models.Model() is not { } model) return false;
            return model.Attempt(() => edit(model));
        }

        public void RunWindow(Action<AsuProjectModel> window)
        {
            ThrowIf.Argument.IsNull(window, nameof(window));
            // Uses the same routing as Write. With neither an open editor nor a loaded model, the
            // callback is not run at all.
            if (_product is { } product) product.RunWindow(window);
            else if (_models.Model() is { } model) window(model);
        }

        /// <summary>
        /// Returns an empty array when no model is loaded.
        /// </summary>
        public ImmutableArray<PlanObjectRow> RowsOf(SpatialKey planObject) =>
            _models.Model() is { } model ? PlanObjectRows.Of(model, planObject)
                : ImmutableArray<PlanObjectRow>.Empty;

        /// <summary>
        /// Returns the open window, or null when the editor is closed.
        /// </summary>
        private Window? CurrentWindow()
        {
            return _window;
        }
    }
}
