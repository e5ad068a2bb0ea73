/*
 * Exposes one read-only flag marking an object as an overvoltage suppressor.
 */
namespace Prisarix.ObjectLib.ESN.Db.Model.FiderGadgets
{
    public interface IDbElOvervoltageSuppressorGadget
    {
        bool IsOvervoltageSuppressor { get; }
    }
}
