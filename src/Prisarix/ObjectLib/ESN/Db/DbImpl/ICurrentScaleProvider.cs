/*
 * Lets a caller read a current scale from an implementer.
 */
namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    public interface ICurrentScaleProvider
    {
        string CurrentScale { get; }
    }
}
