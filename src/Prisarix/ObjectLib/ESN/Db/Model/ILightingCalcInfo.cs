/*
 * Supplies lighting-calculation inputs: name, lamp count, lighting type, light curve, efficiency,
 * width and length, and a total flux that depends on an emergency flag.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.KCC;

namespace Prisarix.ObjectLib.ESN.Db.Model
{
    public interface ILightingCalcInfo : IDbIdProvider
    {
        string Name { get; }
        int LampCount { get; }
        string LightingType { get; }
        LtLightCurve Curve { get; }
        double TotalFlux(bool emergency);
        double Efficiency { get; }
        double Width { get; }
        double LightLength { get; }
    }
}
