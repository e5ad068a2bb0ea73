/*
 * Contract for installing notes.
 */
namespace Prisarix.OPS;

public interface IOpsNoteInstallService
{
	void InstallNotes();
}
