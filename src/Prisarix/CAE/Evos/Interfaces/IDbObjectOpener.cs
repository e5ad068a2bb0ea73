/*
 * Shows an object if it can, gives its text, and carries a priority.
 */
namespace Prisarix.CAE.Evos.Interfaces;

public interface IDbObjectOpener
{
    void Show(object o);
    bool CanShow(object o);
    string GetObjectText(object o);
    int Priority { get; }
}
