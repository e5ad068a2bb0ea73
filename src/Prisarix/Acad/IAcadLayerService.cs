/*
 * Contract for layers kept per paper id: create them, update their color, find one by name and
 * switch its visibility. It also assigns nodes to layers and holds the current layer.
 */
namespace Prisarix.Acad;

public interface IAcadLayerService
{
    void SetObjectLayer(IAcadNode node, AcadSystemLayer nodeLayer);
    /// <summary>
    /// The extra flag sets the visibility the layer gets if this call has to create it.
    /// </summary>
    void SetObjectLayer(IAcadNode node, AcadSystemLayer nodeLayer, bool isVisibleIfCreated);
    bool CreateLayer(int paperId, AcadSystemLayer nodeLayer);
    bool CreateOrUpdateLayerColor(int paperId, AcadSystemLayer nodeLayer);
    AcadSystemLayer GetLayer(int paperId, string layerName);
    AcadSystemLayer CurrentLayer { get; set; }

    void SetLayerVisibility(int paperId, string layerName, bool isVisible);
}
