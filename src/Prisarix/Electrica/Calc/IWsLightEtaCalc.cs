/*
 * Looks up the nearest point on a light curve to an input point, returning an ErrCode.
 */
using Prisarix.ObjectLib.ESN.Db.KCC;
using Prisarix.Utils.Point3d;

namespace Prisarix.Electrica.Calc
{
    public interface IWsLightEtaCalc
    {
		ErrCode getNearestPoint(LtLightCurve curveId, WlPoint5D inPoint, out WlPoint5D outPoint);
    }
}
