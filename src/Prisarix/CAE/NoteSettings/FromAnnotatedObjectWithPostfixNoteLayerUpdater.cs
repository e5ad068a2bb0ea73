/*
 * Puts an annotation note on a layer named after the annotated object's layer plus a localized
 * postfix. The other properties of that layer come from the "AcadAttributeNote" layer setting. For
 * example, an object on layer "Walls" gives a note layer named "Walls" followed by the postfix.
 * The postfix layer is then assigned through the layer service.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.Enum;
using Prisarix.Common.Extensions;
using Prisarix.Kit.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Settings;
using Prisarix.Utils;

namespace Prisarix.CAE.NoteSettings;

[Component]
public class FromAnnotatedObjectWithPostfixNoteLayerUpdater : INoteLayerUpdater
{
	private readonly ILayerSettings _layerSettings;
	private readonly IAcadLayerService _layerService;
	private readonly INoteLinkResolver _noteLinkResolver;

	public FromAnnotatedObjectWithPostfixNoteLayerUpdater(ILayerSettings layerSettings, IAcadLayerService layerService, INoteLinkResolver noteLinkResolver)
	{
		Guard.ThrowIf.Argument.IsNull(layerSettings, nameof(layerSettings));
		Guard.ThrowIf.Argument.IsNull(layerService, nameof(layerService));
		Guard.ThrowIf.Argument.IsNull(noteLinkResolver, nameof(noteLinkResolver));
		_layerSettings = layerSettings;
		_layerService = layerService;
		_noteLinkResolver = noteLinkResolver;
	}

	public void UpdateLayer(IAcadNet net, GlobalId noteId)
	{
		// Anything that is not a node, including a failed open, ends the update without a change.
		if (net.OpenObject(noteId) is not IAcadNode node)
		{
			return;
		}
		if (_noteLinkResolver.FindLinkedObject(net, node) is not {} linkObj)
		{
			return;
		}

		var objLayer = linkObj.Layer;
		// The settings layer is read and checked before the object layer is tested, so a missing
		// "AcadAttributeNote" setting throws even when the linked object has no layer.
		var noteLayer = _layerSettings.GetLayer("AcadAttributeNote");
		Guard.ThrowIf.Variable.IsNull(noteLayer, nameof(noteLayer));
		if (objLayer is null)
		{
			return;
		}
		var layerPostfix = KitLocalizationDictionary.objectAnnotationPostfix.GetLocalizedString();
		// Copies the settings layer and changes only its name, so the note layer keeps the
		// configured properties under the derived name.
		noteLayer = new AcadSystemLayer(noteLayer) { LayerName = objLayer.LayerName + layerPostfix };

		_layerService.SetObjectLayer(node, noteLayer);
	}

	public NoteLayerRule NoteLayerRule => NoteLayerRule.UseParentObjectLayerWithPostfix;
}
