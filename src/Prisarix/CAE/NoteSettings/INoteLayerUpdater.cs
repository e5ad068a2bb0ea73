/*
 * Updates a note's layer in a net following its NoteLayerRule.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.Enum;

namespace Prisarix.CAE.NoteSettings;

public interface INoteLayerUpdater
{
	void UpdateLayer(IAcadNet net, GlobalId noteId);

	NoteLayerRule NoteLayerRule { get; }
}
