/*
 * Exposes a read-only loading assignment chosen by the user.
 */
namespace Prisarix.ObjectLib.ESN.Equipment.Consumer
{
    public interface IUserLoadingAssignment
    {
        Electrica.LoadingAssignment UserLoadingAssignment { get; }
    }
}
