/*
 * Registers a text with its note type for note conversion.
 */
using Prisarix.Acad;

namespace Prisarix.CAE.NoteSettings.NoteConverter;

public interface INoteConverterService
{
	void AddNoteConvertItem(string text, NoteTypeEnum noteType);
}
