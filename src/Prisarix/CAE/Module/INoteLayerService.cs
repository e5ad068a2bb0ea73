/*
 * Sets a note's layer in a net either directly or by the default layer rule, which the service
 * also exposes.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.Enum;

namespace Prisarix.CAE.Module;

public interface INoteLayerService
{
	void SetNoteLayer(IAcadNet net, GlobalId noteId);

	void SetDefaultLayerRule(IAcadNet net, GlobalId noteId);

	NoteLayerRule DefaultNoteLayerRule { get; }
}
