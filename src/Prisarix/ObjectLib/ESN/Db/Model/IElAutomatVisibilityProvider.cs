/*
 * Adds two guard flags, Er and Uzo, to the choices in IGuardAndCurrentChoiceProvider.
 */
namespace Prisarix.ObjectLib.ESN.Db.Model
{
    public interface IElAutomatVisibilityProvider : IGuardAndCurrentChoiceProvider
    {
        bool IsErGuard { get; }
        bool IsUzoGuard { get; }
    }
}
