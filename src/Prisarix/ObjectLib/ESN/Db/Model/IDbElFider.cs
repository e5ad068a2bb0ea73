/*
 * Exposes six read-only flags, one for each device kind a fider can be classified as.
 */
namespace Prisarix.ObjectLib.ESN.Db.Model
{
    public interface IDbElFider
    {
        bool IsFrequenceTransformer { get; }
        bool IsUzo { get; }
        bool IsStarter { get; }
        bool IsKnifeSwitch { get; }
        bool IsSafeFuse { get; }
        bool IsSafeAutomat { get; }
    }
}
