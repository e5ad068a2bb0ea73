/*
 * Exposes one flag telling whether an overvoltage suppressor is modular.
 */
namespace Prisarix.ObjectLib.ESN.Db.Model
{
    public interface IDbElOvervoltageSuppressor
    {
        bool IsModular { get; }
    }
}
