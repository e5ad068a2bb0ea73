/*
 * Keeps an annotation note on the same layer as the object it annotates. The note id is opened as
 * a node, its linked object is found through the injected link resolver, and the layer service
 * copies that object's layer onto the note.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.Enum;
using Prisarix.Utils;

namespace Prisarix.CAE.NoteSettings;

[Component]
public class FromAnnotatedObjectNoteLayerUpdater : INoteLayerUpdater
{
	private readonly IAcadLayerService _layerService;
	private readonly INoteLinkResolver _noteLinkResolver;

	public FromAnnotatedObjectNoteLayerUpdater(IAcadLayerService layerService, INoteLinkResolver noteLinkResolver)
	{
		Guard.ThrowIf.Argument.IsNull(layerService, nameof(layerService));
		Guard.ThrowIf.Argument.IsNull(noteLinkResolver, nameof(noteLinkResolver));
		_layerService = layerService;
		_noteLinkResolver = noteLinkResolver;
	}

	public void UpdateLayer(IAcadNet net, GlobalId noteId)
	{
		// If the id does not open as a node, or no linked object is found, the note keeps its
		// current layer.
		if (net.TryOpenObjectAs<IAcadNode>(noteId, out var node) is false)
		{
			return;
		}
		if (_noteLinkResolver.FindLinkedObject(net, node!) is not {} linkObj)
		{
			return;
		}
		_layerService.SetObjectLayer(node!, linkObj.Layer);
	}

	/// <summary>
	/// Ties this updater to the FromObject rule so that it can be picked for that rule.
	/// </summary>
	public NoteLayerRule NoteLayerRule => NoteLayerRule.FromObject;
}
