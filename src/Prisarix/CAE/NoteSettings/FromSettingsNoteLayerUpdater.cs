/*
 * Puts an annotation note on the layer configured under the "AcadAttributeNote" setting, whatever
 * object the note annotates. Ids that do not open as a node are skipped. A missing setting makes
 * the guard throw instead of leaving the layer unset.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.Enum;
using Prisarix.Common.Extensions;
using Prisarix.Settings;
using Prisarix.Utils;

namespace Prisarix.CAE.NoteSettings;

[Component]
public sealed class FromSettingsNoteLayerUpdater : INoteLayerUpdater
{
	private readonly ILayerSettings _layerSettings;
	private readonly IAcadLayerService _layerService;

	public FromSettingsNoteLayerUpdater(ILayerSettings layerSettings, IAcadLayerService layerService)
	{
		Guard.ThrowIf.Argument.IsNull(layerSettings, nameof(layerSettings));
		Guard.ThrowIf.Argument.IsNull(layerService, nameof(layerService));
		_layerSettings = layerSettings;
		_layerService = layerService;
	}

	public void UpdateLayer(IAcadNet net, GlobalId noteId)
	{
		if (net.OpenObject(noteId) is not IAcadNode node)
		{
			return;
		}
		var noteLayer = _layerSettings.GetLayer("AcadAttributeNote");
		Guard.ThrowIf.Variable.IsNull(noteLayer, nameof(noteLayer));
		_layerService.SetObjectLayer(node, noteLayer);
	}

	/// <summary>
	/// Ties this updater to the FromSettings rule.
	/// </summary>
	public NoteLayerRule NoteLayerRule => NoteLayerRule.FromSettings;
}
