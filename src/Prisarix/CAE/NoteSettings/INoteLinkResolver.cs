/*
 * Finds the node in a net that a note is linked to.
 */
using Prisarix.Acad;

namespace Prisarix.CAE.NoteSettings;

public interface INoteLinkResolver
{
	IAcadNode FindLinkedObject(IAcadNet net, IAcadObject note);
}
