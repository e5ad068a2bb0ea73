/*
 * Creates, queries and updates drawing layers and moves nodes onto them. Each method that calls
 * the layer manager does so inside a DisposableDataBaseSetter for a paper id, which is the node's
 * own paper for SetObjectLayer, so the setter is disposed on every exit path. EnsureLayer is the
 * shared path: it fills in an empty name, creates the layer when IsLayer reports an error, and
 * then checks IsLayer again to decide success. That second check is needed because CreateLayer
 * swallows its own failures. Existing layers are left as they are, except that
 * CreateOrUpdateLayerColor rewrites their color.
 */
using System;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Cad.Impl;
using Prisarix.Graphic.DrawStyles;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Acad.Module;

[Component]
public sealed class AcadLayerService : IAcadLayerService {
    private readonly IAcadDBSetter _acadDBSetter;
    private readonly ICwCadLayerManager _cwCadLayerManager;

    public AcadLayerService(IAcadDBSetter acadDBSetter, ICwCadLayerManager cwCadLayerManager) {
        Guard.ThrowIf.Argument.IsNull(acadDBSetter);
        Guard.ThrowIf.Argument.IsNull(cwCadLayerManager);

        _acadDBSetter = acadDBSetter;
        _cwCadLayerManager = cwCadLayerManager;
        CurrentLayer = null;
    }

    public AcadSystemLayer CurrentLayer { get; set; }

    public void SetObjectLayer(IAcadNode node, AcadSystemLayer nodeLayer) {
        // This overload ignores a null node or layer instead of throwing, and never sets the
        // visibility of a newly created layer.
        if (node == null) {
            return;
        }
        if (nodeLayer == null) {
            return;
        }
        MoveToLayer(node, nodeLayer, null);
    }

    /// <param name="isVisibleIfCreated">Видимость слоя, если слой создан, то есть раньше не существовал. В том случае, если слой есть уже в чертеже, то настройки (цвет, видимость) не меняются</param>
    // ReSharper disable once MemberCanBePrivate.Global
    public void SetObjectLayer(IAcadNode node, AcadSystemLayer nodeLayer, bool isVisibleIfCreated) {
        // Unlike the two-argument overload, nulls throw here, and isVisibleIfCreated is applied
        // only when the layer had to be created.
        Guard.ThrowIf.Argument.IsNull(node);
        Guard.ThrowIf.Argument.IsNull(nodeLayer);

        MoveToLayer(node, nodeLayer, isVisibleIfCreated);
    }

    private void MoveToLayer(IAcadNode node, AcadSystemLayer nodeLayer, bool? newLayerVisibility) {
        bool result = EnsureLayer(node.AcId.paperId, nodeLayer, newLayerVisibility);

        // The node keeps its current layer when the target layer could not be ensured.
        if (result) {
            node.LayerName = nodeLayer.LayerName;
        }
    }

    public bool CreateLayer(int paperId, AcadSystemLayer nodeLayer) {
        // Passing null leaves the visibility of a newly created layer untouched.
        return EnsureLayer(paperId, nodeLayer, null);
    }

    // ReSharper disable once MemberCanBeMadeStatic.Local
    private bool EnsureLayer(int paperId, AcadSystemLayer nodeLayer, bool? newLayerVisibility) {
        bool result = true;
        using (new DisposableDataBaseSetter(paperId, _acadDBSetter)) {
            // The empty name is replaced on the caller's AcadSystemLayer object itself, so the
            // change is still visible after the call: a layer with LayerName "" ends up named "0".
            if (string.IsNullOrEmpty(nodeLayer.LayerName)) {
                // не указано имя слоя
                nodeLayer.LayerName = "0"; // поместим на нулевой слой
            }
            // An existing layer returns true without any change to its color or visibility; false
            // comes only from the second IsLayer check failing.
            if (_cwCadLayerManager.IsLayer(nodeLayer.LayerName) != ErrCode.NoErr) {
                // подходящего слоя нет, создадим его и установим цвет
                CreateLayer(nodeLayer);
                // если все равно нет слоя, то произошла ошибка
                if (_cwCadLayerManager.IsLayer(nodeLayer.LayerName) != ErrCode.NoErr) {
                    result = false;
                }
                else if (newLayerVisibility.HasValue) {
                    SetNewLayerVisibility(nodeLayer.LayerName, newLayerVisibility.Value);
                }
            }
        }
        return result;
    }

    private void SetNewLayerVisibility(string layerName, bool isVisible) {
        ErrCode ret = _cwCadLayerManager.SetLayerVisibility(layerName, isVisible);
    }

    public bool CreateOrUpdateLayerColor(int paperId, AcadSystemLayer nodeLayer) {
        bool result = true;
        using (new DisposableDataBaseSetter(paperId, _acadDBSetter)) {
            if (string.IsNullOrEmpty(nodeLayer.LayerName)) {
                // не указано имя слоя
                nodeLayer.LayerName = "0"; // поместим на нулевой слой
            }
            if (_cwCadLayerManager.IsLayer(nodeLayer.LayerName) != ErrCode.NoErr) {
                // подходящего слоя нет, создадим его и установим цвет
                CreateLayer(nodeLayer);
                // если все равно нет слоя, то произошла ошибка
                if (_cwCadLayerManager.IsLayer(nodeLayer.LayerName) != ErrCode.NoErr) {
                    result = false;
                }
            }
            // This also runs for layers that already existed, so their color is overwritten with
            // ColorR, ColorG and ColorB, while a layer created just above first gets LayerColor
            // inside CreateLayer.
            if (result) {
                _cwCadLayerManager.SetLayerColor(nodeLayer.LayerName, nodeLayer.ColorR, nodeLayer.ColorG,
                    nodeLayer.ColorB);
            }
        }
        return result;
    }

    public void SetLayerVisibility(int paperId, string layerName, bool isVisible) {
        Guard.ThrowIf.Argument.IsNull(layerName);

        using (new DisposableDataBaseSetter(paperId, _acadDBSetter)) {
            // A missing layer is skipped silently rather than created.
            if (_cwCadLayerManager.IsLayer(layerName) != ErrCode.NoErr) {
                return;
            }
            _cwCadLayerManager.SetLayerVisibility(layerName, isVisible);
        }
    }

    public AcadSystemLayer GetLayer(int paperId, string layerName) {
        using (new DisposableDataBaseSetter(paperId, _acadDBSetter)) {
            if (_cwCadLayerManager.IsLayer(layerName) != ErrCode.NoErr) {
                // Null means the layer does not exist in this paper's database.
                return null;
            }
            CwColor layerColor = CreateLayerColor(layerName);
            _cwCadLayerManager.GetLayerPlotable(layerName, out bool isPrintable);
            _cwCadLayerManager.GetLayerWeight(layerName, out int lineWeigh);
            return new AcadSystemLayer(layerName, layerColor, isPrintable, (LineWeigh) lineWeigh);
        }
    }

    /// <summary>
    /// создает цвет копируя данные из акада
    /// </summary>
    private CwColor CreateLayerColor(string layerName) {
        _cwCadLayerManager.GetLayerColor(layerName, out var r, out var g, out var b);
        // A component outside 0–255 makes Convert.ToByte throw OverflowException.
        return new CwColor(Convert.ToByte(r), Convert.ToByte(g), Convert.ToByte(b));
    }

    private void CreateLayer(AcadSystemLayer layer) {
        ObjectId newLayerId = default;
        try {
            // если все равно нет слоя -  то создадим слой
            if (_cwCadLayerManager.AddLayer(layer.LayerName, out newLayerId, true) == ErrCode.NoErr) {
                // установим цвет
                if (layer.LayerColor != new CwColor(0, 0, 0, 0)) {
                    CwColor c = layer.LayerColor;
                    _cwCadLayerManager.SetLayerColor(layer.LayerName, c.R, c.G, c.B);
                }
                // установим печать для этого слоя
                _cwCadLayerManager.SetLayerPlotable(layer.LayerName, layer.IsPrintable);
                if (layer.LineWeigh != LineWeigh.Noen) {
                    _cwCadLayerManager.SetLayerWeight(layer.LayerName, (int)layer.LineWeigh);
                }
            }
        }
        catch (Exception e) {
            // The exception is logged with the layer name and not rethrown; callers learn of the
            // failure only by checking IsLayer again.
            ExceptionLogger.Log(e, $"IncorrectLayerName: {layer.LayerName}");
        }
    }
}
