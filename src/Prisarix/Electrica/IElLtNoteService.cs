/*
 * Declares a single parameterless CreateNotes operation that returns nothing.
 */
namespace Prisarix.Electrica;

public interface IElLtNoteService
{
    void CreateNotes();
}
