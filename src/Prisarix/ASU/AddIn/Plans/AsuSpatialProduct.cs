/*
 * Gives the spatial tools access to the spatial part of the project model, but only while a
 * project model is loaded. Without a model, reads return the given default, writes report false
 * and no window is run. The first call that finds a model also opens a project store and re-raises
 * its Changed events as this object's Changed, with this object as sender. Close releases that
 * store, so a later call can open a new one.
 */
using System;
using Prisarix.ASU.AddIn.ProjectFiles;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.ProjectEditor.Composition;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Product;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;
using static Prisarix.Platform.PlatformIfaces.MessageBoxImage;
using static Prisarix.Platform.PlatformIfaces.MessageBoxButton;
using static Prisarix.ASU.AddIn.Localization.AsuAddinLocalizationDictionary;
namespace Prisarix.ASU.AddIn.Plans;
[Component]
public sealed class AsuSpatialProduct : IAsuSpatialProduct
{
    private readonly IProjectStoreFactory _stores;

    private readonly IAsuProjectModelService _models;

    private readonly IProjectEditorWindowService _editor;

    private readonly IMessageBox _messageBox;

    private IOwnedProjectStore? _store;

    public AsuSpatialProduct(
        IProjectStoreFactory stores,
        IAsuProjectModelService models,
        IProjectEditorWindowService editor,
        IMessageBox messageBox)
    {
        Guard.ThrowIf.Argument.IsNull(stores);
        Guard.ThrowIf.Argument.IsNull(models);
        Guard.ThrowIf.Argument.IsNull(editor);
        Guard.ThrowIf.Argument.IsNull(messageBox);
        _stores = stores;
        _models = models;
        _editor = editor;
        _messageBox = messageBox;
    }

    public event EventHandler? Changed;

    /// <summary>
    /// Zero while no store is open, including after Close.
    /// </summary>
    public int Version => _store?.Version ?? 0;

    public T Read<T>(Func<SpatialModel, T> read, T none)
    {
        Guard.ThrowIf.Argument.IsNull(read);
        var model = Model();
        return model is not null ? read(model.Spatial) : none;
    }

    public bool Write(Func<SpatialModel, bool> edit)
    {
        Guard.ThrowIf.Argument.IsNull(edit);
        // Without a model the && stops early: the editor is never called and the result is false.
        return Model() is not null && _editor.Write(model => edit(model.Spatial));
    }

    public void RunWindow(Action<AsuProjectModel> window)
    {
        Guard.ThrowIf.Argument.IsNull(window);
        if (Model() is not null)
            _editor.RunWindow(window);
    }

    public void ReportCopiesErased(int count) =>
        _messageBox.Show(
            LocalizationManagerExtension.GetLocalizedString(КопияНаПланеУдалена),
            LocalizationManagerExtension.GetLocalizedString(План),
            Ok,
            Information);

    /// <summary>
    /// A second call returns at once because the field is already null.
    /// </summary>
    public void Close()
    {
        if (_store is null)
            return;
        _store.Changed -= OnStoreChanged;
        _store.Dispose();
        _store = null;
    }

    /// <summary>
    /// Opens the store lazily: if Open yields null, nothing is kept and the next call tries again.
    /// An open store is reused, so its Changed is subscribed only once.
    /// </summary>
    private AsuProjectModel? Model()
    {
        var model = _models.Model();
        if (model is null)
            return null;
        if (_store is not null || _stores.Open() is not { } store)
            return model;
        _store = store;
        _store.Changed += OnStoreChanged;
        return model;
    }

    private void OnStoreChanged(object? _, EventArgs __) =>
        Changed?.Invoke(this, EventArgs.Empty);
}
