/*
 * Stores undo states of a reference type; when TryPop returns false, its out value may be null.
 */
using System.Diagnostics.CodeAnalysis;

namespace Prisarix.Graphic.Db
{
    public interface IUndoService<T> where T : class
    {
        void Append(T newState);

        bool TryPop([MaybeNullWhen(false)] out T oldState);

        void Purge();
        bool IsEmpty();
    }
}
